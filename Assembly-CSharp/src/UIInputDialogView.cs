/*
 * Text input dialog. ShowDialog stores a callback and sets the title, hint and character limit.
 * Each button passes the current text to the callback, closes the dialog and clears the field.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputDialogView : UIBaseView
{
    public const string VIEW_NAME = "UIInputDialogView";
    private System.Action<bool, string> _callback;
    
    [SerializeField]
    private InputField inputField;

    [SerializeField]
    private Text TitleText;
    [SerializeField]
    private Text HintText;

    /// <summary>
    /// A null or empty title falls back to the localized Confirm text. CharLimit defaults to 7
    /// characters.
    /// </summary>
    public static void ShowDialog(string Title, string Hint, System.Action<bool, string> callback, int CharLimit = 7)
    {
        UIInputDialogView dialogView = UIViewManager.ShowView(VIEW_NAME) as UIInputDialogView;
        dialogView._callback = callback;

        dialogView.HintText.text = Hint;
        dialogView.inputField.characterLimit = CharLimit;
        if (string.IsNullOrEmpty(Title))
        {
            Title = Language.Confirm;
        }
        dialogView.TitleText.text = Title;
    }

    public void OnClickClose()
    {
        // Without a callback the button does nothing, including not closing. The callback gets
        // false from close and true from confirm.
        if (_callback != null)
        {
            _callback(false, inputField.text);
            Close();
            // The field is cleared after the callback has read it, so the next dialog opens empty.
            inputField.text = string.Empty;
        }
    }

    public void OnClickComfirm()
    {
        if (_callback != null)
        {
            _callback(true, inputField.text);
            Close();
            inputField.text = string.Empty;
        }
    }
}
