/*
 * Health-notice popup for minors. The static Confirm opens the view through UIViewManager, then
 * fills in the description and the formatted anti-addiction remaining time. It also stores a
 * callback that runs once the player confirms.
 */
using AppCore.Controllers;
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;
public class UIAntiAddictionHintView : UIBaseView
{
    public const string VIEW_NAME = "UIAntiAddictionHintView";
    [SerializeField]
    private Text _descriptionText;
    [SerializeField]
    private GameObject _remainingTime;
    [SerializeField]
    private Text _remainingTimeText;
    private System.Action _callback;

    /// <summary>
    /// 显示《关爱未成年人健康提示》信息框
    /// </summary>
    public static void Confirm(string description, bool visibleRemainingTime, System.Action callback)
    {
        UIAntiAddictionHintView view = UIViewManager.ShowView(UIAntiAddictionHintView.VIEW_NAME) as UIAntiAddictionHintView;
        view._callback = callback;
        view._descriptionText.text = description;
        view._remainingTime.SetActive(visibleRemainingTime);
        // AntiAddictionRemainingTime is read as seconds. The text is filled even when the
        // remaining-time block is hidden.
        var remainingTime = TimeSpan.FromSeconds(AuthController.Instance.AntiAddictionRemainingTime);
        view._remainingTimeText.text = remainingTime.ToStringWithUnit();
    }

	public void OnClickComfirm()
	{
	    // The view closes before the callback runs, and a null callback is skipped.
	    Close();
        _callback?.Invoke();
	}
}
