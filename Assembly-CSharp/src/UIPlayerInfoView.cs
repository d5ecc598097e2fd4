/*
 * Shows another player's profile card and turns its buttons and toggles into friend, block,
 * family-invite, chat and report requests. Refresh asks PlayerController for the profile, and
 * OnGetPlayerInfo stores the result in m_PlayerInfo and draws it with RefreshUI. The manager
 * events subscribed in DoOpenStart report on each request, and most of them redraw from that
 * stored profile. While RefreshUI runs, bInit is true, so the toggle handlers ignore value changes
 * made by code.
 */
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;

using AppCore;
using Models;
using Common;
using AppCore.Controllers;
using BaseTypes;
using System;
using UI.View;


public class UIPlayerInfoView : UIBaseView
{
    /// <summary>
    /// The serialized fields are widgets assigned in the scene, and RefreshUI is the only method
    /// here that fills them.
    /// </summary>
    public DivsionIcon m_DI;
    public Text m_labFamily;
    public Text m_labPlatform;
    public HeadIcon m_HeadIcon;
    public Text m_labNickName;
    public Text m_labDivsion;
    public Text m_labScoreLevel;

    public Text m_labAge;
    public Text m_labLocation;
    public Text m_labMemo;
    public Toggle m_togFriend;
    public Toggle m_togMale;
    public Text m_labFriend;
    public PlayerOnlineState m_labOnline;
    public Button m_btnChat;
    public Toggle m_togBlock;
    public Button m_btnFamilyInvite;
    public Text m_labVipLevel;
    public Image m_imgVip;
    public PlayerOnlineIcon m_POI;
    public LikeButton m_btnLike;

    public const string VIEW_NAME = "UIPlayerInfoView";

    /// <summary>
    /// The id of the player being shown, set by Refresh; every action and event filter in this view
    /// uses it.
    /// </summary>
    int m_UserId;
    /// <summary>
    /// This is true only while RefreshUI runs. In Unity, setting Toggle.isOn in code raises the
    /// toggle's value-changed event, so the toggle handlers return early while it is set.
    /// </summary>
    bool bInit = false;
    /// <summary>
    /// The last profile delivered by OnGetPlayerInfo. The friend and block callbacks redraw from
    /// this copy and do not fetch it again, so it must be loaded before they fire.
    /// </summary>
    PlayerInfo m_PlayerInfo;

    public void Refresh(int UserId)
    {
        m_UserId = UserId;
        // A nonzero code means the request was refused at once: a hint is shown and no reply is
        // awaited. Zero means the spinner stays up until OnGetPlayerInfo hides it.
        int Code = PlayerController.Instance.GetPlayerInfo(UserId);
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Waiting.Show();
        }
    }

    //设置屏蔽或解除屏蔽对方
    public void OnClickTogBlock(bool Value)
    {
        // This skips toggle changes made by RefreshUI, so redrawing a blocked player does not send
        // another block request.
        if (bInit) return;
        int Code = 0;
        if (Value)
        {
            // The toggle's new value picks the request, and its outcome comes back through
            // OnAddBlock or OnRemoveBlock.
            Code = BlockManager.Instance.AddBlock(m_UserId);
        }
        else
        {
            Code = BlockManager.Instance.RemoveBlock(m_UserId);
        }
        if (Code == 0)
        {
            Waiting.Show();
        }
        HintUtility.ShowHintAtErrorCode(Code);
    }

    //点击举报
    public void OnClickComplain()
    {
        UIComplainView view = UIViewManager.ShowView("UIComplainView") as UIComplainView;
        // The report view learns whom it reports on only through this field, assigned after
        // ShowView returns.
        view.m_UserId = m_UserId;
    }

    //点击聊天
    public void OnClickChat()
    {
        // This view closes before the chat view opens, and the chat is opened as a friend chat
        // with this user.
        Close();
        UIChatView view = UIViewManager.ShowView(UIChatView.VIEW_NAME) as UIChatView;
        view.SetType(UIChatView.ChatViewType.cvtFriend, m_UserId);
    }

    //点击空间
    public void OnClickHome()
    {
        Close();
        UIPlayerSpaceView view = UIViewManager.ShowView(UIPlayerSpaceView.VIEW_NAME) as UIPlayerSpaceView;
        // This selects the home tab before QueryInfo starts loading the profile for m_UserId.
        view.CustomAction("togHome");
        view.QueryInfo(m_UserId);
    }

    //接收添加好友返回
    private void OnAcceptAddFriend(FriendManager manager, int errorCode, Friend friend)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(errorCode);
        // A failure shows only the hint. A success is applied only when it concerns the player on
        // display.
        if (errorCode == 0 && friend.FriendId == m_UserId)
        {
            RefreshUI(m_PlayerInfo);
        }
    }

    //点击删除好友
    public void OnClickRemoveFriend()
    {
        if (FriendManager.Instance.Friends.ContainsKey(m_UserId))
        {
            Friend f = FriendManager.Instance.Friends[m_UserId];
            // Removal is offered only for confirmed friends, and the dialog shows the friend's
            // nickname. Pending entries do nothing here.
            if (f.State == FriendState.Normal)
            {
                ConfirmDialogView.Confirm(string.Format(Language.DeleteFriendHint, f.Info.NickName),
                    ok => {
                        if (ok)
                        {
                            // This runs only if the user confirms. The spinner stays up until
                            // OnRemoveFriend reports the result.
                            int code = FriendManager.Instance.RemoveFriend(m_UserId);
                            if (code == 0)
                            {
                                Waiting.Show();
                            }
                            HintUtility.ShowHintAtErrorCode(code);
                        }
                    }, true, Language.Confirm, Language.Cancel);
            }
        }
    }

    //邀请加入家族
    public void OnClickFamilyInvite()
    {
        //邀请
        int Code = FamilyManager.Instance.InviteJoinMyFamily(m_UserId);
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            Waiting.Show();
        }
    }

    //添加好友
    public void OnClickAddFriend(bool bValue)
    {
        // The bValue argument is not read; the action comes from the current friendship state
        // alone.
        if (bInit) return;
        if (FriendManager.Instance.Friends.ContainsKey(m_UserId))
        {
            // This handles the three states one by one. ExpectAdd accepts the other player's
            // request, Normal asks to remove the friend, and RequestAdd only says a request is
            // already sent. A player not in the friend list gets a new request.
            switch(FriendManager.Instance.Friends[m_UserId].State)
            {
                //接受添加
                case FriendState.ExpectAdd:
                    {
                        Debug.Log("OnClickAddFriend1");
                        int code = FriendManager.Instance.AcceptAddFriend(m_UserId);
                        if (code == 0)
                        {
                            Waiting.Show();
                        }
                        HintUtility.ShowHintAtErrorCode(code);
                        break;
                    }

                //点击删除好友
                case FriendState.Normal:
                    {
                        Debug.Log("OnClickAddFriend3");
                        OnClickRemoveFriend();
                        break;
                    }

                //已添加条件未全满足
                case FriendState.RequestAdd:
                    {
                        Debug.Log("OnClickAddFriend2");
                        HintUtility.ShowHint(Language.AddFriendReqSent);
                        break;
                    }
            }
        }
        else
        {
            //添加好友
            Debug.Log("OnClickAddFriend3");
            int Code = FriendManager.Instance.AddFriend(m_UserId);
            HintUtility.ShowHintAtErrorCode(Code);
            if (Code == 0)
            {
                Waiting.Show();
            }
        }
        // A click flips the toggle at once, whatever the request does. Redrawing about 10 ms later
        // sets the toggle and its label back from the real friend state.
        Invoke("RefreshLater", 0.01f);
    }

    void RefreshLater()
    {
        RefreshUI(m_PlayerInfo);
    }

    /// <summary>
    /// Each handler added here is removed in DoCloseStart. The two lists must stay paired, or a
    /// closed view would keep reacting to manager events.
    /// </summary>
    protected override void DoOpenStart()
    {
        PlayerController pc = PlayerController.Instance;
        pc.OnGetPlayerInfo += OnGetPlayerInfo;
        FriendManager fm = FriendManager.Instance;
        fm.OnAcceptAddFriend += OnAcceptAddFriend;
        BlockManager bm = BlockManager.Instance;
        bm.OnAddBlock += OnAddBlock;
        bm.OnRemoveBlock += OnRemoveBlock;
        fm.OnRemoveFriend += OnRemoveFriend;
        fm.OnNotifyFriendAddedBy += OnNotifyFriendAddedBy;
        fm.OnNotifyFriendRemovedBy += OnNotifyFriendRemovedBy;
        FamilyManager famm = FamilyManager.Instance;
        famm.OnInviteJoinMyFamily += OnInviteJoinMyFamily;
        fm.OnNotifyAddFriendAcceptedBy += OnNotifyAddFriendAcceptedBy;
        base.DoOpenStart();
    }

    //被邀请好友同意添加了
    private void OnNotifyAddFriendAcceptedBy(FriendManager arg1, Friend arg2)
    {
        // Notices about other players are ignored. A match redraws from the stored profile to
        // update the friend toggle, its label and the chat button.
        if (arg2.FriendId == m_UserId)
            RefreshUI(m_PlayerInfo);
    }

    protected override void DoCloseStart()
    {
        PlayerController pc = PlayerController.Instance;
        pc.OnGetPlayerInfo -= OnGetPlayerInfo;
        FriendManager fm = FriendManager.Instance;
        fm.OnAcceptAddFriend -= OnAcceptAddFriend;
        BlockManager bm = BlockManager.Instance;
        bm.OnAddBlock -= OnAddBlock;
        bm.OnRemoveBlock -= OnRemoveBlock;
        fm.OnRemoveFriend -= OnRemoveFriend;
        fm.OnNotifyFriendAddedBy -= OnNotifyFriendAddedBy;
        fm.OnNotifyFriendRemovedBy -= OnNotifyFriendRemovedBy;
        FamilyManager famm = FamilyManager.Instance;
        famm.OnInviteJoinMyFamily -= OnInviteJoinMyFamily;
        fm.OnNotifyAddFriendAcceptedBy -= OnNotifyAddFriendAcceptedBy;
        base.DoCloseStart();
    }

    //邀请加入家族返回
    private void OnInviteJoinMyFamily(FamilyManager arg1, int Error)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Error);

        if (Error == 0)
        {
            HintUtility.ShowHint(Language.InviteFamilySuccess);
        }
    }

    private void OnNotifyFriendRemovedBy(FriendManager arg1, Friend arg2)
    {
        if (arg2.FriendId == m_UserId)
            RefreshUI(m_PlayerInfo);
    }

    private void OnNotifyFriendAddedBy(FriendManager arg1, Friend arg2)
    {
        if (arg2.FriendId == m_UserId)
            RefreshUI(m_PlayerInfo);
    }

    private void OnRemoveFriend(FriendManager arg1, int Code, Friend arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        if (Code == 0)
        {
            RefreshUI(m_PlayerInfo);
        }
    }

    private void RefreshUI(PlayerInfo Info)
    {
        // RefreshUI sets bInit to true on entry and false on exit, so the toggle handlers skip the
        // isOn assignments made in between.
        bInit = true;
        m_HeadIcon.SetIsSelf(false);
        m_HeadIcon.Refresh(Info.HeadIcon, Info.HeadFrame);
        m_POI.Refresh(Info);
        m_labNickName.text = Info.NickName;
        m_btnLike.Refresh(Info.UserId, Info.LikeCount);

        // An operating system value not listed leaves the platform label as it was.
        switch (Info.OperatingSystem)
        {
            case ClientOperatingSystem.Undefined:
                m_labPlatform.text = Language.None;
                break;
            case ClientOperatingSystem.Windows:
                m_labPlatform.text = Language.PC;
                break;
            case ClientOperatingSystem.Android:
                m_labPlatform.text = Language.Android;
                break;
            case ClientOperatingSystem.iOS:
                m_labPlatform.text = Language.IOS;
                break;
            case ClientOperatingSystem.H5:
                m_labPlatform.text = Language.H5;
                break;
        }

        m_DI.Refresh(Info.DivisionExp);
        m_labFamily.text = Info.FamilyName;

        //没加入家族显示"无"
        if (string.IsNullOrEmpty(Info.FamilyName))
        {
            m_labFamily.text = Language.None;
        }

        Player MyPlayer = PlayerManager.Instance.MyPlayer;
        //自己有家族，且对方无家族，才显示邀请加入家族按钮
        Misc.SetActive(m_btnFamilyInvite.gameObject, MyPlayer.FamilyId != 0 && Info.FamilyId == 0);

        m_labDivsion.text = DivisionManager.Instance.GetItem(Info.DivisionExp).Name;
        m_labScoreLevel.text = ScoreManager.Instance.GetItem(Info.Score).Name;
        m_togMale.isOn = (Info.Sex == Sex.Male);
        m_labAge.text = Info.Age.ToString();
        m_labLocation.text = Info.City;

        //地区没填显示"无"
        if (string.IsNullOrEmpty(Info.City))
        {
            m_labLocation.text = Language.None;
        }

        m_labMemo.text = Info.Signature;
        m_labOnline.Refresh(Info);

        //vip等级
        Misc.SetActive(m_imgVip.gameObject, Info.IsValidVip);
        // The VIP level label is written only for a valid VIP; otherwise its image is hidden and
        // the old text is kept.
        if (Info.IsValidVip)
        {
            VipLevelItem item = VipLevelManager.Instance.GetItem(Info.VipGrowth);
            m_labVipLevel.text = item.Level.ToString();
        }


        //隐藏聊天按钮
        Misc.SetActive(m_btnChat.gameObject, false);
        if (FriendManager.Instance.Friends.ContainsKey(Info.UserId))
        {
            //是好友，显示好友信息
            Friend f = FriendManager.Instance.Friends[Info.UserId];
            // This is a separate if, not part of the else-if chain below, and it gives the same
            // result as a player not in the list: toggle off with the add-friend label.
            if (f.State == FriendState.RequestAdd)
            {
                m_togFriend.isOn = false;
                m_labFriend.text = Language.AddFriend;
            }
            if (f.State == FriendState.ExpectAdd)
            {
                m_togFriend.isOn = false;
                m_labFriend.text = Language.AcceptFriend;
            }
            else if (f.State == FriendState.Normal)
            {
                //可以聊天
                m_togFriend.isOn = true;
                m_labFriend.text = Language.DeleteFriend;
                Misc.SetActive(m_btnChat.gameObject, true);
            }
        }
        else
        {
            //未添加
            m_togFriend.isOn = false;
            m_labFriend.text = Language.AddFriend;
        }
  
        //不在线直接隐藏聊天按钮
        if (!Info.IsOnline)
        {
            Misc.SetActive(m_btnChat.gameObject, false);
        }

        // The block toggle reflects membership in BlockManager.Blocks, not the state of the last
        // request.
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(Info.UserId);
   
        bInit = false;
    }

    private void OnGetPlayerInfo(PlayerController arg1, int Code, PlayerInfo Info)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // Any successful reply is stored and drawn; its UserId is not compared with m_UserId.
        if (Code == 0)
        {
            this.m_PlayerInfo = Info;
            RefreshUI(Info); 
        }
    }

    public void OnClickOfflineMessage()
    {
        UIOfflineMessageSendView view = UIViewManager.ShowView("UIOfflineMessageSendView") as UIOfflineMessageSendView;
        // The offline message view gets the whole stored profile, not only the id.
        view.Refresh(m_PlayerInfo);
    }

    private void OnRemoveBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        // The toggle is set from the block list whether or not the request succeeded, so after a
        // failure it returns to the real state.
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(m_UserId);
    }

    private void OnAddBlock(BlockManager arg1, int Code, Block arg3)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
        m_togBlock.isOn = BlockManager.Instance.Blocks.ContainsKey(m_UserId);
    }
}
