/*
 * Share view. On open it builds a normal share link, shows it, copies it to the system clipboard
 * and confirms with a hint. The copy button copies the shown link again. The other three buttons
 * open external URLs set in the inspector fields.
 */
using Models;
using UnityEngine;
using AppCore;
using Common;

public class UIShareView : UIBaseView
{
    public const string VIEW_NAME = "UIShareView";

    public UnityEngine.UI.Text m_labURL;

    public string m_TapTapUrl;
    public string m_haoyouUrl;
    public string m_publicWechatUrl;

    protected override void DoOpenStart()
    {
        m_labURL.text = ShareManager.Instance.MakeShareUrl(ShareType.Normal);
        GUIUtility.systemCopyBuffer = m_labURL.text;
        HintUtility.ShowHint(Language.ShareUrlCopySuccesss);
        base.DoOpenStart();
    }

    public void OnClickCopy()
    {
        // Copies the label text rather than building a new link, so the clipboard gets the same
        // link shown on open.
        GUIUtility.systemCopyBuffer = m_labURL.text;
        HintUtility.ShowHint(Language.ShareUrlCopySuccesss);
    }

    public void OnClickTapTap()
    {
        Application.OpenURL(m_TapTapUrl);
    }

    public void OnClickHaoyou()
    {
        Application.OpenURL(m_haoyouUrl);
    }

    public void OnClickPublicWechat()
    {
        Application.OpenURL(m_publicWechatUrl);
    }
}
