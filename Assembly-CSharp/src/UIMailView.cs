/*
 * Lists the player's unexpired mails as pooled title rows, newest first, and shows the selected
 * one in a detail panel. Opening subscribes to the mail dictionary's add and remove events and to
 * the manager's delete results; each of these rebuilds the list, and closing removes the same
 * handlers. Rows report their delete checks, which gather ids in _toDeleteList to enable the
 * delete button. The button sends a batch delete and shows a waiting indicator until the result
 * arrives.
 */
using AppCore.Common;
using AppCore;
using Common;
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMailView : UIBaseView
{
    public static string VIEW_NAME = "UIMailView";
    [SerializeField]
    private ScrollRect _mailTitleList;

    public Button m_btnDelete;

    public UIMailDetailPanel m_DetailPanel;

    /// <summary>
    /// Ids of mails checked for deletion; emptied on every rebuild.
    /// </summary>
    List<int> _toDeleteList = new List<int>();
    #region override
    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        var mailVo = PlayerManager.Instance.MyPlayer;
        mailVo.Mails.AsIntKeySyncDictionary().OnAdd += OnMailAdd;
        mailVo.Mails.AsIntKeySyncDictionary().OnRemove += OnMailRemove;
        MailManager.Instance.OnDeleteMail += OnDeleteMail;
        MailManager.Instance.OnBatchDeleteMails += OnBatchDeleteMails;
    }

    public override void Display()
    {
        base.Display();
        RefreshMail();
    }


    /// <summary>
    /// Rebuilds from scratch. The loop always takes child 0, so it ends only once freeing a row
    /// takes it out of the content.
    /// </summary>
    void RefreshMail()
    {
        while (_mailTitleList.content.childCount > 0)
        {
            var trans = _mailTitleList.content.GetChild(0);

            var title = trans.GetComponent<UIMailTitleItem>();
            title.OnChecked -= OnCheckMail;
            title.OnClickDeleteMailEvent -= OnClickToDeleteMail;
            title.Clean();
            GameObjectPool.Free(title.gameObject);
        }
        _toDeleteList.Clear();

        var myPlayer = PlayerManager.Instance.MyPlayer;
        var now = ServerTimestamp.Instance.Now;

        var mails = ListPool<Models.Mail>.Instance.Rent();
        foreach (var mail in myPlayer.Mails.Values)
        {
            // Strictly later than server time, so a mail expiring exactly now is left out.
            if (mail.ExpiredTimestamp > now)
                mails.Add(mail);
        }

        // Descending by receive time: 100, 300, 200 become 300, 200, 100.
        mails.Sort((Mail x, Mail y) => y.ReceiveTimestamp.CompareTo(x.ReceiveTimestamp));

        for (int i = 0; i < mails.Count; i++)
        {
            CreateMailTitleItem(mails[i]);
        }
        ListPool<Models.Mail>.Instance.Return(mails);
        
        m_DetailPanel.Clear();
        m_DetailPanel.Init();
        // With no rows the detail panel is hidden; otherwise the first row, the newest, is
        // switched on in the group and shown.
        m_DetailPanel.gameObject.SetActive(_mailTitleList.content.childCount > 0);
        if (_mailTitleList.content.childCount > 0)
        {
            var first = _mailTitleList.content.GetChild(0).GetComponent<UIMailTitleItem>();
            first.GetComponent<Toggle>().isOn = true;
            m_DetailPanel.SetMail(first.Mail);
        }
        // Checks were just cleared, so nothing is marked for deletion yet.
        m_btnDelete.interactable = false;
    }

    protected override void DoCloseComplete()
    {
        m_DetailPanel.Clear();
        var mailVo = PlayerManager.Instance.MyPlayer;
        mailVo.Mails.AsIntKeySyncDictionary().OnAdd -= OnMailAdd;
        mailVo.Mails.AsIntKeySyncDictionary().OnRemove -= OnMailRemove;
        MailManager.Instance.OnDeleteMail -= OnDeleteMail;
        MailManager.Instance.OnBatchDeleteMails -= OnBatchDeleteMails;
        base.DoCloseComplete();
    }

    /// <summary>
    /// Hides the indicator shown by OnClickDelete and rebuilds only on success.
    /// </summary>
    private void OnBatchDeleteMails(MailManager arg1, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
        if(code == ErrorCode.Success)
        {
            RefreshMail();
        }
    }

    #endregion
    private void CreateMailTitleItem(Mail mail)
    {
        var itemGo = GameObjectPool.Allocate(UIMailTitleItem.RES_PATH).GetComponent<UIMailTitleItem>();
        itemGo.transform.SetParent(_mailTitleList.content);
        itemGo.transform.localPosition = Vector3.zero;
        itemGo.transform.localScale = Vector3.one;
        itemGo.SetData(mail, _toDeleteList.Contains(mail.MailId));
        itemGo.OnClickDeleteMailEvent += OnClickToDeleteMail;
        // Rows share the content's ToggleGroup, so turning one on turns off the others.
        itemGo.GetComponent<Toggle>().group = _mailTitleList.content.GetComponent<ToggleGroup>();
        itemGo.GetComponent<Toggle>().isOn = false;
        itemGo.OnChecked += OnCheckMail;
        itemGo.gameObject.SetActive(true);
    }

    private void OnCheckMail(UIMailTitleItem obj)
    {
        m_DetailPanel.SetMail(obj.Mail);
    }

    private void OnDeleteMail(MailManager manager, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
        if (code == 0)
        {
            RefreshMail();
        }
    }

    private void OnMailAdd(IIntKeySyncDictionary dic, int key, object value)
    {
        RefreshMail();
    }

    private void OnMailRemove(IIntKeySyncDictionary dic, int key, object value)
    {
        RefreshMail();
    }
    
    /// <summary>
    /// Add doesn't check for an existing id, so an id reported on twice is listed twice and needs
    /// two removals.
    /// </summary>
    private void OnClickToDeleteMail(bool toDelete,int id)
    {
        if (toDelete)
            _toDeleteList.Add(id);
        else
            _toDeleteList.Remove(id);
        m_btnDelete.interactable = _toDeleteList.Count > 0;
    }

    /// <summary>
    /// The indicator is shown only when the request was sent; OnBatchDeleteMails hides it.
    /// </summary>
    public void OnClickDelete()
    {
       var code = MailManager.Instance.BatchDeleteMails(_toDeleteList.ToArray());
        HintUtility.ShowHintAtErrorCode(code);
        if (code == ErrorCode.Success)
            Waiting.Show();
    }
}
