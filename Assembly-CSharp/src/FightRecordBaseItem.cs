/*
 * Base for a row in a fight-record list that shows one player's result with like, add-friend and
 * report buttons. Init stores the record and user ids, decides whether the row is the local
 * player, sets the button states and subscribes to FriendManager.OnAddFriend and
 * PlayerController.OnComplain. It also shows a dropped box to the local player. UnInit removes
 * both subscriptions, so each Init needs a matching UnInit. Subclasses decide through SetBtnActive
 * how the buttons are shown.
 */
using AppCore;
using AppCore.Controllers;
using Models;
using UnityEngine;
using UnityEngine.UI;
using UI.View;

public abstract class FightRecordBaseItem : MonoBehaviour
{
    public enum ButtonType
    {
        GiveLike,
        AddFriend,
        ReportCheater,
    }

    [SerializeField] protected Button giveLikeBtn;
    [SerializeField] protected Button addFriendBtn;
    [SerializeField] protected Button reportCheaterBtn;
    [SerializeField] protected LikeButton _likeBtnButton;

    public int UserId { get; protected set; }
    public long FightRecordId { get; protected set; }
    public bool IsSelf { get; private set; }

    public void Init(long fightRecordId, Models.Msgs.IFightBaseSettleDetails result)
    {
        FightRecordId = fightRecordId;
        UserId = result.UserId;
        var myUserId = PlayerManager.MyUserId;
        IsSelf = UserId == myUserId;
        // The like button state is refreshed only for other players.
        if (!IsSelf)
            _likeBtnButton.Refresh(UserId, 0);

        if (UserId == myUserId)
        {
            addFriendBtn.interactable = false;
            giveLikeBtn.interactable = false;
            reportCheaterBtn.interactable = false;
        }
        else
        {
            // Add friend is offered only when the user is not already in the friend list.
            addFriendBtn.interactable = !Common.Singleton<FriendManager>.Instance.Friends.ContainsKey(UserId);
            giveLikeBtn.interactable = true;
            reportCheaterBtn.interactable = true;
        }

        // Each call adds another handler, so calling Init twice without UnInit makes each handler
        // run twice.
        Common.Singleton<FriendManager>.Instance.OnAddFriend +=
            OnAddFriendRsp;
        Common.Singleton<PlayerController>.Instance.OnComplain +=
            OnComplainRsp;

        // A dropped box is shown only on the local player's row, and only when its define is
        // found.
        if (!string.IsNullOrEmpty(result.DroppedBoxDefineName) && UserId == PlayerManager.MyUserId)
        {
            var box = Common.Singleton<Common.DefineManager>.Instance.GetDefine<BoxDefine>(result.DroppedBoxDefineName);
            if (box != null)
            {
                UIViewManager.ShowView("UIDroppedBoxInfoView", null, null, false).CustomAction(box);
            }
        }
    }

    public void UnInit()
    {
        Common.Singleton<PlayerController>.Instance.OnComplain -=
            OnComplainRsp;
        Common.Singleton<FriendManager>.Instance.OnAddFriend -=
            OnAddFriendRsp;
    }

    public abstract void SetBtnActive(ButtonType btnType, bool show);

    public void OnClickAddFriend()
    {
        // The returned code is shown as a hint; the outcome of the request arrives later through
        // OnAddFriendRsp.
        HintUtility.ShowHintAtErrorCode(Common.Singleton<FriendManager>.Instance.AddFriend(UserId));
    }

    public void OnClickReportCheater()
    {
        var view = UIViewManager.ShowView("UIComplainView", null, null, false) as UIComplainView;
        view.m_UserId = UserId;
        view.SetPlayerInvisibleRemark(FightRecordId.ToString());
    }

    private void OnAddFriendRsp(FriendManager friendManager, int code, Friend friend)
    {
        // The event reaches every subscribed row, so only the row whose user was added disables
        // its button.
        if (code == 0)
        {
            if (UserId == friend.FriendId)
            {
                addFriendBtn.interactable = false;
            }
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    private void OnComplainRsp(PlayerController playerController, int code, ComplainReason reason, int targetId)
    {
        if (code == 0 && UserId == targetId)
        {
            reportCheaterBtn.interactable = false;
        }
    }
}
