using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIConfirmDialogView";
    [SerializeField] private Text msg;
    [SerializeField] private Text confirmText;
    [SerializeField] private Text cancelText;
    [SerializeField] private GameObject cancelBtn;

    private Action<bool> callback;

    //--- callback : bool ->确定-ture 取消-false
    public static void Confirm(string msg, Action<bool> callback, bool showCancelBtn = true,
        string confirmText = null, string cancelText = null)
    {
        // ShowView's result is cast with as; Confirm then sets the button, callback and texts on
        // that instance.
        var dialog = UIViewManager.ShowView(VIEW_NAME, null, null, false) as ConfirmDialogView;
        dialog.cancelBtn.SetActive(showCancelBtn);
        dialog.callback = callback;
        dialog.msg.text = msg;
        // A null or empty label falls back to the shared Language strings, so callers pass only
        // the texts they want changed.
        if (string.IsNullOrEmpty(confirmText)) confirmText = Language.Confirm;
        dialog.confirmText.text = confirmText;
        if (string.IsNullOrEmpty(cancelText)) cancelText = Language.Cancel;
        dialog.cancelText.text = cancelText;
    }

    public void OnClickComfirm()
    {
        // The view closes before the callback runs, and a null callback is skipped.
        Close();
        callback?.Invoke(true);
    }

    public void OnClickCancel()
    {
        Close();
        callback?.Invoke(false);
    }

    /// <summary>
    /// Hides the view by name without invoking the stored callback, so neither true nor false is
    /// reported.
    /// </summary>
    public static void CloseDialog()
    {
        UIViewManager.HidView(VIEW_NAME, null, null);
    }
}
