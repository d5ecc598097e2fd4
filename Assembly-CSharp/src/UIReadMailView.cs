/*
 * Shows one mail's content and its attachment awards, and sends read and take-attachment requests.
 * SetMail fills the view, builds pooled award items from the comma-separated award ids, and sends
 * a read request for an unread mail. A successful send shows a waiting indicator that the matching
 * result handler hides. Result handlers are subscribed while the view is open, and award items go
 * back to the pool on close and on each new mail.
 */
using AppCore.Common;
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

public class UIReadMailView : UIBaseView
{
    public static string VIEW_NAME = "UIReadMailView";
    [SerializeField]
    private Text _content;
    [SerializeField]
    private Button _takeBtn;
    [SerializeField]
    private Transform _awardItemParent;

    [SerializeField]
    private string _awardItemPath;

    private Mail _mail;

    #region View
    protected override void DoInit()
    {
        base.DoInit();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        MailManager.Instance.OnReadMail += OnReadMail;
        MailManager.Instance.OnTakeMailAttachments += OnTakeMailAttachments;
    }

    protected override void DoCloseStart()
    {
        MailManager.Instance.OnReadMail -= OnReadMail;
        MailManager.Instance.OnTakeMailAttachments -= OnTakeMailAttachments;

        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        ClearAwardsItem();
        base.DoCloseComplete();
    }
    #endregion

    /// <summary>
    /// Each item is detached before being freed, so the parent holds only the current mail's items.
    /// </summary>
    private void ClearAwardsItem()
    {
        var awards = _awardItemParent.GetComponentsInChildren<UIAwardItem>();

        for(int i=0; i<awards.Length; ++i)
        {
            var item = awards[i] as Component;
            item.transform.SetParent(null);
            GameObjectPool.Free(item.gameObject);
        }
    }

    private void OnReadMail(MailManager manager,int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    /// <summary>
    /// On success the button is disabled and the mail's awards are shown. The hint and hiding the
    /// indicator happen whatever the code.
    /// </summary>
    private void OnTakeMailAttachments(MailManager manager, int code)
    {
        if (code == ErrorCode.Success)
        {
            _takeBtn.interactable = false;
            if (!string.IsNullOrEmpty(_mail.Award))
            {
                // "3,7" gives the ids "3" and "7".
                var awardIds = _mail.Award.Split(',');
                if (awardIds.Length > 0)
                {
                    UIAwardView.ShowAwardView(awardIds, Language.AwardPreview);
                }
            }
        }
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    public void SetMail(Mail mail)
    {
        _mail = mail;
        _takeBtn.gameObject.SetActive(false);
        _content.text = _mail.Content;
        ClearAwardsItem();
        // An award string with no ids known to DefineManager still counts as an award, so the
        // button shows with no items.
        bool hasAward = !string.IsNullOrEmpty(_mail.Award);
        if (hasAward)
        {
            var awards = _mail.Award.Split(',');
            foreach (var id in awards)
            {
                // Ids with no define are skipped.
                var awardDef = DefineManager.Instance.GetDefine<AwardDefine>(id);
                if (awardDef != null)
                {
                    var awardItem = GameObjectPool.Allocate(_awardItemPath).GetComponent<UIAwardItem>();
                    awardItem.Refresh(awardDef, false);
                    awardItem.transform.SetParent(_awardItemParent);
                    awardItem.transform.localPosition = Vector3.zero;
                    awardItem.transform.localScale = Vector3.one;
                    awardItem.m_labName.gameObject.SetActive(false);
                }
            }
        }
        _takeBtn.gameObject.SetActive(hasAward);
        if(hasAward)
            _takeBtn.interactable = _mail.State != MailState.HasTaken;
        // Only an unread mail sends a read request, so reopening a read mail sends nothing.
        if(mail.State == MailState.Unread)
        {
            var code = MailManager.Instance.ReadMail(mail.MailId);
            if (code == ErrorCode.Success)
            {
                Waiting.Show();
            }
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    /// <summary>
    /// Uses the mail last given to SetMail.
    /// </summary>
    public void OnClickTakeAttachments()
    {
        var code = MailManager.Instance.TakeMailAttachments(_mail.MailId);
        if (code == ErrorCode.Success)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(code);
    }
}
