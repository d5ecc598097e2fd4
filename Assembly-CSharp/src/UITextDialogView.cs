/*
 * Simple text dialog. ShowTextDialog opens it and writes the given title and body into its two
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextDialogView : UIBaseView
{
    public const string VIEW_NAME = "UITextDialogView";

    public Text m_labTitle;
    public Text m_labText;

    public static void ShowTextDialog(string Title, string Text)
    {
        UITextDialogView dialogView = UIViewManager.ShowView(VIEW_NAME) as UITextDialogView;

        dialogView.m_labTitle.text = Title;
        dialogView.m_labText.text = Text;
    }
}
