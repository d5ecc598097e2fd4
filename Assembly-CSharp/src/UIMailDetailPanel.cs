/*
 * Shows one mail's title, its time left until expiry, its body, its award items and a
 * take-attachments button. Init and Clear add and remove the MailManager event handlers and are
 * meant to be paired. SetMail fills the view, rebuilds the award items from the object pool, and
 * sends a read request for unread mail. Take, delete and read requests show a waiting indicator
 * when accepted; the read and take handlers hide it when their results arrive.
 */
using AppCore;
using Common;
using Models;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件详情
/// </summary>
public class UIMailDetailPanel : MonoBehaviour
{
    [SerializeField]
    private Text _Title;
    [SerializeField]
    private Text _labTimeout;
    [SerializeField]
    private Text _content;
    [SerializeField]
    private Button _takeBtn;
    [SerializeField]
    private Transform _awardItemParent;
    [SerializeField]
    private string _awardItemPath;

    private Mail _mail;

    public void OnClickDelete()
    {
        // Uses _mail directly, so SetMail must have run first.
        var errorCode = AppCore.MailManager.Instance.DeleteMail(_mail.MailId);
        HintUtility.ShowHintAtErrorCode(errorCode);
        if(errorCode == ErrorCode.Success)
        {
            Waiting.Show();
        }
    }

    public void Init()
    {
        AppCore.MailManager.Instance.OnReadMail += OnReadMail;
        AppCore.MailManager.Instance.OnTakeMailAttachments += OnTakeMailAttachments;
        
    }

    public void Clear()
    {
        AppCore.MailManager.Instance.OnReadMail -= OnReadMail;
        AppCore.MailManager.Instance.OnTakeMailAttachments -= OnTakeMailAttachments;
        ClearAwardsItem();
    }

    /// <summary>
    /// Each award item is detached before it is returned to the pool, so the parent holds no stale
    /// items when the next mail is built.
    /// </summary>
    private void ClearAwardsItem()
    {
        var uiItems = _awardItemParent.GetComponentsInChildren<UIAwardItem>();
        foreach(var uiItem in uiItems)
        {
            var mono = uiItem as MonoBehaviour;
            mono.transform.SetParent(null);
            AppCore.Common.GameObjectPool.Free(mono.gameObject);
        }
    }

    private void OnReadMail(AppCore.MailManager manager,int code)
    {
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    public void OnClickTakeAttachments()
    {
        var errorCode = AppCore.MailManager.Instance.TakeMailAttachments(_mail.MailId);

        if (errorCode == ErrorCode.Success)
        {
            Waiting.Show();
        }
        // The hint is shown for accepted requests too, after the waiting indicator appears.
        HintUtility.ShowHintAtErrorCode(errorCode);
    }

    private void OnTakeMailAttachments(AppCore.MailManager manager, int code)
    {
        if(code == ErrorCode.Success)
        {
            // Disabling the button after success keeps the attachments from being requested again
            // from this view.
            _takeBtn.interactable = false;
            if (!string.IsNullOrEmpty(_mail.Award))
            {
                // Award is a comma-separated list of IDs; for example, "a,b" sends two IDs to the
                // award preview.
                string[] awards = _mail.Award.Split(',');
                if (awards.Length > 0)
                {
                    UIAwardView.ShowAwardView(awards, Language.AwardPreview);
                }
            }
        }
        HintUtility.ShowHintAtErrorCode(code);
        Waiting.Hide();
    }

    public void SetMail(Mail mail)
    {
        _Title.text = mail.Title;
        _mail = mail;
        _takeBtn.gameObject.SetActive(false);
        _content.text = _mail.Content;

        // The expiry is a Unix timestamp converted to local time. The remaining span is expiry
        // minus now, formatted with a unit and then wrapped by a second format. A mail already
        // past its expiry gives a negative span.
        var expiredDt = Common.UnixTimestamp.ToLocalDateTime(mail.ExpiredTimestamp);

        var now = DateTime.Now;
        _labTimeout.text = string.Format(Language.MailExpireTimeFormat, (expiredDt - now).ToStringWithUnit());
        _labTimeout.text = string.Format(Language.MailTimeOut, _labTimeout.text);

        // Pooled items from the previous mail are freed before the new list is built.
        ClearAwardsItem();

        var hasAward = !string.IsNullOrEmpty(_mail.Award);
        if (hasAward)
        {
            var awords = _mail.Award.Split(',');
            foreach (var awordId in awords)
            {
                // IDs that have no AwardDefine are skipped, so fewer items than IDs may appear.
                var award = Common.DefineManager.Instance.GetDefine<AwardDefine>(awordId) as AwardDefine;
                if (award != null)
                {
                    var uiItem = AppCore.Common.GameObjectPool.Allocate(_awardItemPath).GetComponent<UIAwardItem>();
                    uiItem.Refresh(award, false);
                    uiItem.transform.SetParent(_awardItemParent);
                    // The local transform is reset after reparenting, because SetParent keeps the
                    // world position and pooled objects may carry old offsets or scale.
                    uiItem.transform.localPosition = Vector3.zero;
                    uiItem.transform.localScale = Vector3.one;

                    uiItem.m_labName.gameObject.SetActive(false);
                }
            }
        }

        _takeBtn.gameObject.SetActive(hasAward);
        if (hasAward)
        {
            // Mail whose attachments were already taken shows the button, but disabled.
            _takeBtn.interactable = mail.State != MailState.HasTaken;
        }

        Debug.Log("SetMail");
        // Only unread mail sends a read request, and its accept or error code is shown at once.
        if (mail.State == MailState.Unread)
        {
            var errorCode = AppCore.MailManager.Instance.ReadMail(mail.MailId);

            HintUtility.ShowHintAtErrorCode(errorCode);
            if(errorCode == ErrorCode.Success)
            {
                Waiting.Show();
            }
        }
    }
}
