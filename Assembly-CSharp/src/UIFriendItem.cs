using System;
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friend view's list ("Views/Friend/UIFriendItem"): a friend, with stamina gifts, intimacy and
/// following him into his room, or a received request, with accept and reject. The view listens for the answers.
/// </summary>
public class UIFriendItem : MonoBehaviour
{
    [SerializeField] private HeadIcon m_HeadIcon;
    [SerializeField] private Text m_labNickName;
    [SerializeField] private GameObject m_OnlineMark;
    [SerializeField] private GameObject m_FriendButtons;
    [SerializeField] private GameObject m_RequestButtons;
    [SerializeField] private Button m_btnGivePower;
    [SerializeField] private Button m_btnAcceptPower;
    [SerializeField] private UIIntimacyButton m_IntimacyButton;

    public Friend Friend { get; private set; }

    /// <summary>
    /// The row was clicked (the view opens the player's info).
    /// </summary>
    public event Action<UIFriendItem> OnClick;

    public void SetData(Friend friend)
    {
        Friend = friend;
        m_HeadIcon.Refresh(friend.Info.HeadIcon, friend.Info.HeadFrame);
        m_labNickName.text = string.IsNullOrEmpty(friend.Remark) ? friend.Info.NickName : friend.Remark;
        Misc.SetActive(m_OnlineMark, friend.Info.IsOnline);
        Misc.SetActive(m_FriendButtons, friend.State == FriendState.Normal);
        Misc.SetActive(m_RequestButtons, friend.State == FriendState.ExpectAdd);
        // A friend gets one gift; what he gave waits in our record until collected.
        PlayerManager.Instance.MyPlayer.FriendPowerRecords.TryGetValue(friend.FriendId, out var record);
        m_btnGivePower.interactable = record == null || record.GivenPower == 0;
        Misc.SetActive(m_btnAcceptPower.gameObject, record != null && record.AcceptablePower > 0);
        if (friend.State == FriendState.Normal)
        {
            m_IntimacyButton.Refresh(friend);
        }
    }

    public void Clean()
    {
        Friend = null;
    }

    public void OnClickItem()
    {
        OnClick?.Invoke(this);
    }

    public void OnClickAccept()
    {
        ShowWaitingOrHint(FriendManager.Instance.AcceptAddFriend(Friend.FriendId));
    }

    public void OnClickReject()
    {
        ShowWaitingOrHint(FriendManager.Instance.RejectAddFriend(Friend.FriendId, false));
    }

    public void OnClickGivePower()
    {
        ShowWaitingOrHint(PowerGivingManager.Instance.GivePowerToFriend(Friend.FriendId));
    }

    public void OnClickAcceptPower()
    {
        ShowWaitingOrHint(PowerGivingManager.Instance.AcceptPowerFromFriend(Friend.FriendId));
    }

    /// <summary>
    /// Follows the friend into his room: FriendManager joins it when the server names the room.
    /// </summary>
    public void OnClickTrack()
    {
        HintUtility.ShowHintAtErrorCode(FriendManager.Instance.TrackFriend(Friend.FriendId));
    }

    /// <summary>
    /// The view hides the waiting overlay when the answer comes.
    /// </summary>
    private static void ShowWaitingOrHint(int error)
    {
        HintUtility.ShowHintAtErrorCode(error);
        if (error == ErrorCode.Success)
            Waiting.Show();
    }
}
