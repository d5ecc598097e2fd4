/*
 * Shows one mail's row in a list: its title, how long ago it arrived, time left until it expires,
 * and an unread mark. SetData fills the row and subscribes to the mail's PropertyChanged, so State
 * changes keep the read toggle and the mark current. Clean removes that subscription and must run
 * before the row is freed or given another mail. Two events report out: the delete check with the
 * mail id, and selection of the row.
 */
using AppCore;
using Common;
using Models;
using System;
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

public class UIMailTitleItem : MonoBehaviour
{
    public const string RES_PATH = "Views/Mail/MailTitleItem";

    [SerializeField] private Text _title;
    [SerializeField] private Text _recvTime;
    [SerializeField] private Text _expiredTime;
    [SerializeField] private Image _unreadMark;
    public Toggle _togCheck;
    public Toggle _togRead;
    public Mail Mail { get; private set; }
    public event Action<bool,int> OnClickDeleteMailEvent;
    public event Action<UIMailTitleItem> OnChecked;

    /// <summary>
    /// toDelete only sets the check toggle. Received text is now minus receive time and expiry text
    /// is expiry minus now, both on the local clock.
    /// </summary>
    public void SetData(Mail mail, bool toDelete)
    {
        _togCheck.isOn = toDelete;
        Mail = mail;
        _title.text = mail.Title;
        var now = System.DateTime.Now;
        var recv = UnixTimestamp.ToLocalDateTime(mail.ReceiveTimestamp);
        _recvTime.text = string.Format(Language.MailRecvTimeFormat, (now - recv).ToStringWithUnit(false, false));
        var expired = UnixTimestamp.ToLocalDateTime(mail.ExpiredTimestamp);
        _expiredTime.text = string.Format(Language.MailExpireTimeFormat, (expired - now).ToStringWithUnit(false, false));
        UpdateState(mail.State);

        Mail.PropertyChanged += MailPropertyChanged;
    }

    public void Clean()
    {
        Mail.PropertyChanged -= MailPropertyChanged;
    }

    /// <summary>
    /// Only a "State" change is acted on, and the new value is read back from the sender by name.
    /// </summary>
    void MailPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var property = e.PropertyName;
        switch (property)
        {
            case "State":
                {
                    var state = (MailState)PropertyHelper.GetValue(sender, "State");
                    UpdateState(state);
                }
                break;
        }
    }

    /// <summary>
    /// Unread gives an empty read toggle and a visible mark; any other state gives the reverse.
    /// </summary>
    private void UpdateState(MailState state)
    {
        bool isNew = state == MailState.Unread;
        Debug.Log(state.ToString());
        _togRead.isOn = !isNew;
        _unreadMark.enabled = isNew;
    }

    public void OnClickDelete(bool delete)
    {
        OnClickDeleteMailEvent?.Invoke(delete,Mail.MailId);
    }

    /// <summary>
    /// Only a switch to on is reported, so unchecking leaves the detail panel as it is.
    /// </summary>
    public void OnCheckChange(bool bValue)
    {
        if (bValue)
        {
            OnChecked?.Invoke(this);
        }
    }
}
