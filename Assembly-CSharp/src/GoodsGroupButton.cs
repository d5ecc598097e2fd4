/*
 * Passes subscribers a goods filter when the toggle turns on; the filter keeps goods whose Define
 * EntityType equals the serialized Type.
 */
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 切换分栏按钮
/// </summary>
public class GoodsGroupButton : MonoBehaviour
{
    /// <summary>
    /// 类型
    /// </summary>
    [SerializeField]
    string Type;

    /// <summary>
    /// 选中分组
    /// </summary>
    public event Action<Func<GoodsDefine,bool>> OnGroupClick;

    public void OnClick(bool isOn)
    {
        // Turning the toggle off raises nothing.
        if (isOn)
        {
            // Each goods item is cast to Define before its EntityType is compared.
            OnGroupClick?.Invoke((define) => { return ((Define)define).EntityType == Type; });
        }
    }
}
