/*
 * Shows a found or recommended player's head, name and user id, and sends that player a friend
 * request when add is clicked.
 */
using AppCore;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One found or recommended player in the friend view ("Views/Friend/UIFriendSearchResultItem"), with its add button.
/// </summary>
public class UIFriendSearchResultItem : MonoBehaviour
{
    [SerializeField] private HeadIcon m_HeadIcon;
    [SerializeField] private Text m_labNickName;
    [SerializeField] private Text m_labUserId;

    public PlayerInfo PlayerInfo { get; private set; }

    public void SetPlayerInfo(RecommendPlayerInfo info)
    {
        // A recommended player is shown as the PlayerInfo it wraps.
        SetPlayerInfo(info.PlayerInfo);
    }

    public void SetPlayerInfo(PlayerInfo info)
    {
        PlayerInfo = info;
        m_HeadIcon.Refresh(info.HeadIcon, info.HeadFrame);
        m_labNickName.text = info.NickName;
        m_labUserId.text = info.UserId.ToString();
    }

    public void OnClickAdd()
    {
        var error = FriendManager.Instance.AddFriend(PlayerInfo.UserId);
        HintUtility.ShowHintAtErrorCode(error);
        // The error hint comes first; on success a second hint says the request was sent.
        if (error == ErrorCode.Success)
            HintUtility.ShowHint(Language.AddFriendReqSent);
    }
}
