using AppCore;
using AppCore.Controllers;
using Common;
using Models;

/// <summary>
/// The room and matching answers no screen waits for: a room made, joined or restored (after each
/// entry into the game) opens UIRoomView; an invitation asks the player, who joins or declines;
/// the inviter hears of a decline; the matching answers end the busy overlay with their hint.
/// </summary>
public static partial class Main
{
    private static void StartRooms()
    {
        var rooms = Singleton<RoomManager>.Instance;
        rooms.OnAddRoom += OnEnterRoom;
        rooms.OnJoinRoom += OnEnterRoom;
        rooms.OnRestoreRoom += OnRestoreRoom;
        rooms.OnInvite += OnInvite;
        rooms.OnNotifyInvitedBy += OnNotifyInvitedBy;
        rooms.OnNotifyRejectedInviteBy += (sender, info) => HintUtility.ShowHint(string.Format(Language.RejectJoinRoom, info.NickName));
        Singleton<PlayerController>.Instance.OnEnterGame += (sender, errorCode) =>
        {
            if (errorCode == ErrorCode.Success)
            {
                rooms.RestoreRoom();
            }
        };

        var match = Singleton<FightMatchManager>.Instance;
        match.OnStartMatch += OnMatchAnswer;
        match.OnStartQuickMatch += OnMatchAnswer;
        match.OnStopMatch += OnMatchAnswer;
        match.OnNotifyMatchFail += sender => HintUtility.ShowHint(Language.MatchFail);
    }

    private static void OnEnterRoom(RoomManager sender, int errorCode)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == ErrorCode.Success)
        {
            UIViewManager.ShowView(UIRoomView.VIEW_NAME);
        }
    }

    /// <summary>
    /// A player in no room is answered with an error: nothing to restore.
    /// </summary>
    private static void OnRestoreRoom(RoomManager sender, int errorCode)
    {
        if (errorCode == ErrorCode.Success)
        {
            UIViewManager.ShowView(UIRoomView.VIEW_NAME);
        }
    }

    private static void OnInvite(RoomManager sender, int errorCode)
    {
        HintUtility.ShowHintAtErrorCode(errorCode);
        if (errorCode == ErrorCode.Success)
        {
            HintUtility.ShowHint(Language.HasInvitedJoinRoom);
        }
    }

    private static void OnNotifyInvitedBy(RoomManager sender, RoomInviteInfo info)
    {
        ConfirmDialogView.Confirm(string.Format(Language.RecvRoomInviteRequest, info.NickName), ok =>
        {
            int errorCode = ok ? sender.JoinRoom(info.RoomId, info.Union, info.Index) : sender.RejectInvite(info.UserId, info.RoomId);
            HintUtility.ShowHintAtErrorCode(errorCode);
            if (ok && errorCode == ErrorCode.Success)
            {
                Waiting.Show();
            }
        });
    }

    private static void OnMatchAnswer(FightMatchManager sender, int errorCode)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
    }
}
