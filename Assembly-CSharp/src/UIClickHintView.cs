/*
 * Guide overlay that points the player at one element. SetTarget hands the target's RectTransform
 * to GuideHighlightMask as both target arguments, with the flag set to false.
 */
using Debug = UnityEngine.Debug;
using Common;
using UnityEngine;
using UnityEngine.UI;
using Models;
using UnityEngine.EventSystems;

/// <summary>
/// 点击指引层
/// </summary>
public class UIClickHintView : UIBaseView
{
    [SerializeField]
    private GuideHighlightMask _guideHighlightMask;
    /// <summary>
    /// 设置目标
    /// </summary>
    public void SetTarget(RectTransform targetTransform)
    {
        // 挖空
        _guideHighlightMask.SetTarget(targetTransform, targetTransform, false);
    }
}
