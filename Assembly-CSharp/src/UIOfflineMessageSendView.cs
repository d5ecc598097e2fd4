/*
 * Dialog for leaving a message on another player's board. Refresh fills in the target's head icon,
 * sex and name and shows the remaining send allowances, and OnClickSend hands the text to
 * MessageBoard. The view listens for OnSend only while it is open, and it closes itself when a
 * send succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Network;
using Common;
using Models;
using AppCore;

public class UIOfflineMessageSendView : UIBaseView
{
    public const string VIEW_NAME = "UIOfflineMessageSendView";
    public HeadIcon m_HeadIcon;
    public SexToggle m_togSex;
    public Text m_labName;
    public Text m_labCount;
    public Text m_labTotal;
    public InputField m_edtText;

    public int m_UserId;

    public void Refresh(PlayerInfo Info)
    {
        m_UserId = Info.UserId;
        var ConfigMisc = Singleton<ConfigManager>.Instance.Get<Models.Misc>("Misc.json");
        // Both counters show a configured maximum minus the times already used. With
        // MaxMessageBoardEveryoneSentTimes at 5 and a stored limit of 2 sends to this user,
        // m_labCount shows 3. With no stored limit for the user, it stays 0.
        m_labTotal.text = (ConfigMisc.MaxMessageBoardTotalSentTimes - Singleton<PlayerManager>.Instance.MyPlayer.GetMessageBoardTotalSentTimes()).ToString();
        m_labCount.text = "0";
        MessageBoardLimit limit;
        if (Singleton<PlayerManager>.Instance.MyPlayer.MessageBoardLimits.TryGetValue(m_UserId, out limit))
        {
            m_labCount.text = (ConfigMisc.MaxMessageBoardEveryoneSentTimes - limit.SentTimes).ToString();
        }
        
        // 刷新头像
        m_HeadIcon.Refresh(Info.HeadIcon, Info.HeadIcon);
        // 刷新性别
        m_togSex.Refresh(Info.Sex);
        // 刷新昵称
        m_labName.text = Info.NickName;
    }

    protected override void DoCloseStart()
    {
        Singleton<MessageBoard>.Instance.OnSend -= OnSend;
        base.DoCloseStart();
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<MessageBoard>.Instance.OnSend += OnSend;
    }

    private void OnSend(MessageBoard arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Close();
        }
    }

    public void OnClickSend()
    {
        var Data = m_edtText.text;
        // Send may rewrite the text through ref, so the field shows what it returned.
        var Error = Singleton<MessageBoard>.Instance.Send(m_UserId, ref Data);
        HintUtility.ShowHintAtErrorCode(Error);
        if (Error == 0)
        {
            m_edtText.text = Data;
            Waiting.Show();
        }
    }
}
