/*
 * Runs the room lobby screen and keeps it in step with RoomManager. Handlers are added when the
 * view opens and removed when it closes, and most room notifications and request responses end in
 * RefreshRoom, which redraws from the Room model. RefreshRoom caches the mode, ownership and union
 * that later handlers read, then syncs the toggles, start button, member pages and map panel. User
 * actions send a request, show Waiting when the returned code is 0, and wait for the matching
 * response or notification to hide it. The m_bRefresh flag lets toggle handlers ignore the value
 * changes that RefreshRoom itself causes.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.U2D;
using AppCore;
using Common;
using Models;

public class UIRoomView : UIBaseView
{
    public const string VIEW_NAME = "UIRoomView";

    public Text m_labModeName;
    /// <summary>
    /// One page per room scheme; RefreshMember shows only the page whose m_Schem equals the room's
    /// current RoomScheme.
    /// </summary>
    public UIRoomPage[] m_Pages;
    /// <summary>
    /// Indices 0 to 3 match the solo, 1v1, 2v2 and 3v3 handlers. Each toggle's GameObject name is
    /// the scheme string that is compared with Room.Map.RoomScheme and passed to RebuildRoom.
    /// </summary>
    public Toggle[] m_SchemToggles;
    /// <summary>
    /// Toggle index i is on when the integer value of the room's PropsModeOption equals i; index 0
    /// also controls whether the card carry bag is shown.
    /// </summary>
    public Toggle[] m_ToolsOptionToggles;
    public Text m_labStart;
    public Button m_btnStart;

    public UICardCarryBag m_CardCarryBag;

    public GameObject m_pnlMap;
    public Button m_btnMap;
    public Text m_labMap;
    public Image m_labMapLock;
    public Image m_imgMap;
    public SpriteAtlas m_MapSA;

    private Room m_Room;
    private GameMode m_Mode;
    /// <summary>
    /// True only while RefreshRoom is assigning toggle states, so the click handlers return early
    /// instead of sending rebuild requests.
    /// </summary>
    private bool m_bRefresh;
    private bool m_bImOwner;
    private int m_MyUnion;
    /// <summary>
    /// Index into m_SchemToggles of the room's current scheme, kept by RefreshRoom and used to
    /// restore the selection when a scheme change is cancelled.
    /// </summary>
    private int m_SchemIndex;

    /// <summary>
    /// Unlike the assignments in RefreshRoom, these isOn assignments run while m_bRefresh is false.
    /// </summary>
    protected override void DoParseOpenParams(string paramsStr)
    {
        switch (paramsStr)
        {
            case "NoProps":
                {
                m_ToolsOptionToggles[1].isOn = true;
                UIViewManager.HidView("UIBubbleHintView");
                }
                break;
            case "_3v3":
                {
                m_SchemToggles[3].isOn = true;
                }
                break;
            default:
                break;
        }
    }

    public void OnClickChat()
    {
        var chat = UIViewManager.ShowView(UIChatView.VIEW_NAME) as UIChatView;
        // Opens chat on the room channel.
        chat.SetType(UIChatView.ChatViewType.cvtRoom, 0);
    }

    /// <summary>
    /// Adds fifteen RoomManager handlers; DoCloseStart removes the same fifteen, so a closed view
    /// receives no further room events.
    /// </summary>
    protected override void DoOpenStart ()
    {
        RoomManager.Instance.OnLeaveRoom += OnLeaveRoom;
        RoomManager.Instance.OnNotifyJoinRoom += OnNotifyJoinRoom;
        RoomManager.Instance.OnNotifyBeforeLeaveRoom += OnNotifyBeforeLeaveRoom;
        RoomManager.Instance.OnNotifyAfterLeaveRoom += OnNotifyAfterLeaveRoom;
        RoomManager.Instance.OnNotifyAfterRemoveRoom += OnNotifyAfterRemoveRoom;
        RoomManager.Instance.OnNotifyMemberInfoChanged += OnNotifyMemberInfoChanged;
        RoomManager.Instance.OnNotifyMakeReady += OnNotifyMakeReady;
        RoomManager.Instance.OnNotifyMakeNotReady += OnNotifyMakeNotReady;
        RoomManager.Instance.OnMakeNotReady += OnModifyReadyStatusRsp;
        RoomManager.Instance.OnMakeReady += OnModifyReadyStatusRsp;
        RoomManager.Instance.OnKickout += OnKickout;
        RoomManager.Instance.OnNotifyRebuildRoom += OnNotifyRebuildRoom;
        RoomManager.Instance.OnStartFight += OnStartFight;
        RoomManager.Instance.OnSelectLineGridFile += OnSelectLineGridFile;
        RoomManager.Instance.OnNotifySelectLineGridFile += OnNotifySelectLineGridFile;

        // Clears the line grid race cache before the room session shows any map data.
        LineGridRaceManager.Instance.ClearCache();

        m_CardCarryBag.Init();
        m_CardCarryBag.Refresh(null);

        base.DoOpenStart ();
    }

    protected override void DoCloseStart()
    {
        base.DoCloseStart();

        m_CardCarryBag.Clear();

        RoomManager.Instance.OnKickout -= OnKickout;
        RoomManager.Instance.OnMakeReady -= OnModifyReadyStatusRsp;
        RoomManager.Instance.OnMakeNotReady -= OnModifyReadyStatusRsp;
        RoomManager.Instance.OnNotifyMakeNotReady -= OnNotifyMakeNotReady;
        RoomManager.Instance.OnNotifyMakeReady -= OnNotifyMakeReady;
        RoomManager.Instance.OnNotifyMemberInfoChanged -= OnNotifyMemberInfoChanged;
        RoomManager.Instance.OnNotifyAfterRemoveRoom -= OnNotifyAfterRemoveRoom;
        RoomManager.Instance.OnNotifyAfterLeaveRoom -= OnNotifyAfterLeaveRoom;
        RoomManager.Instance.OnNotifyBeforeLeaveRoom -= OnNotifyBeforeLeaveRoom;
        RoomManager.Instance.OnNotifyJoinRoom -= OnNotifyJoinRoom;
        RoomManager.Instance.OnLeaveRoom -= OnLeaveRoom;
        RoomManager.Instance.OnNotifyRebuildRoom -= OnNotifyRebuildRoom;
        RoomManager.Instance.OnStartFight -= OnStartFight;
        RoomManager.Instance.OnSelectLineGridFile -= OnSelectLineGridFile;
        RoomManager.Instance.OnNotifySelectLineGridFile -= OnNotifySelectLineGridFile;
    }

    void OnNotifySelectLineGridFile(RoomManager obj)
    {
        RefreshMap();
    }

    void OnSelectLineGridFile(RoomManager arg1, int arg2)
    {
        RefreshMap();
    }

    void OnStartFight(RoomManager arg1, int Code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(Code);
    }

    /// <summary>
    /// The first full draw uses the manager's current room. The bubble hint is checked after
    /// RefreshRoom so that tools toggle 0 reflects the room's props option.
    /// </summary>
    protected override void DoOpenComplete()
    {
        RefreshRoom(RoomManager.Instance.Room);

        if (m_ToolsOptionToggles[0].isOn)
        {
            UIBubbleHintView.ShowBubbleHint(m_CardCarryBag.GetComponent<RectTransform>(), Language.CarryCardHint, 2000);
        }

        base.DoOpenComplete();
    }

    public override void OnChangedToTop()
    {
        base.OnChangedToTop();

        // Turning each guide step off and on makes Unity call its OnDisable and OnEnable again, so
        // enable-time logic reruns whenever this view returns to the top.
        var compArr = this.GetComponentsInChildren<UIGuideStep>();
        foreach (var comp in compArr)
        {
            Behaviour behaviour = comp;

            behaviour.enabled = false;
            behaviour.enabled = true;
        }
    }

    /// <summary>
    /// Modes not listed here give an empty name.
    /// </summary>
    public static string GetRoomName(GameMode mode)
    {
        switch (mode)
        {
            case GameMode.Fun:
                return Language.GameModeFun;
            case GameMode.Competition:
                return Language.GameModeCompetition;
            case GameMode.Room:
                return Language.GameModeRoom;
            case GameMode.Contest:
                return Language.GameModeContest;
            case GameMode.LastStand:
                return Language.GameModeLastStand;
        }

        return "";
    }

    #region Notify

    /// <summary>
    /// Response to a RebuildRoom request; it hides the Waiting shown there and redraws with the
    /// rebuilt room.
    /// </summary>
    void OnNotifyRebuildRoom(RoomManager obj)
    {
        Waiting.Hide();
        RefreshRoom(obj.Room);
    }

    #region Click Ready/NotReady/Start

    /// <summary>
    /// The owner in Room mode starts the fight directly, and an owner in any other mode starts
    /// matchmaking. Other members flip between Ready and NotReady. An Empty member returns without
    /// any request or hint. A code of 0 means the request went out, so Waiting stays until a
    /// response handler hides it.
    /// </summary>
    public void OnClickStart()
    {
        RoomMemberState State = m_Room.GetMemberByUserId(PlayerManager.MyUserId).State;
        if (m_bImOwner)
        {
            if (m_Mode == GameMode.Room)
            {
                var code = RoomManager.Instance.StartFight();

                HintUtility.ShowHintAtErrorCode(code);

                if (code == 0)
                {
                    Waiting.Show();
                }
            }
            else
            {
                var code = FightMatchManager.Instance.StartMatch();

                HintUtility.ShowHintAtErrorCode(code);

                if (code == 0)
                {
                    Waiting.Show();
                }
            }
        }
        else
        {
            int Code = 0;
            switch (State)
            {
                case RoomMemberState.NotReady:
                    Code = RoomManager.Instance.MakeReady();
                    break;
                case RoomMemberState.Ready:
                    Code = RoomManager.Instance.MakeNotReady();
                    break;
                case RoomMemberState.Empty:
                    return;
            }

            HintUtility.ShowHintAtErrorCode(Code);

            if (Code == 0)
            {
                Waiting.Show();
            }
        }
    }

    /// <summary>
    /// Response to a kick request; it only clears Waiting and reports the code.
    /// </summary>
    void OnKickout(RoomManager arg1, int Code)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Code);
    }

    /// <summary>
    /// Shared response for both the MakeReady and MakeNotReady requests sent from OnClickStart.
    /// </summary>
    void OnModifyReadyStatusRsp(RoomManager arg1, int Code)
    {
        Waiting.Hide();

        HintUtility.ShowHintAtErrorCode(Code);

        RefreshRoom(arg1.Room);
    }

    void OnNotifyMakeNotReady(RoomManager arg1, RoomMember Member)
    {
        RefreshRoom(arg1.Room);
    }

    void OnNotifyMakeReady(RoomManager arg1, RoomMember arg2)
    {
        RefreshRoom(arg1.Room);
    }

    #endregion

    void OnNotifyMemberInfoChanged(RoomManager arg1, RoomMember arg2)
    {
        RefreshRoom(arg1.Room);
    }

    /// <summary>
    /// The room no longer exists, so the view closes.
    /// </summary>
    void OnNotifyAfterRemoveRoom(RoomManager obj)
    {
        Waiting.Hide();
        Close();
    }

    /// <summary>
    /// When the local user leaves, the view closes; any other departure only redraws the remaining
    /// members.
    /// </summary>
    void OnNotifyAfterLeaveRoom(RoomManager arg1, int UserId, bool arg3)
    {
        Waiting.Hide();

        if (UserId != PlayerManager.MyUserId)
        {
            RefreshRoom(arg1.Room);
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// Only shows the kicked-out hint for the local user; closing happens afterwards in
    /// OnNotifyAfterLeaveRoom.
    /// </summary>
    void OnNotifyBeforeLeaveRoom(RoomManager manager, RoomMember roomMember, bool kickedout)
    {
        if (roomMember.UserId == PlayerManager.MyUserId)
        {
            if (kickedout)
            {
                HintUtility.ShowHint(Language.BeTickOut);
            }
        }
    }

    void OnNotifyJoinRoom(RoomManager arg1, RoomMember arg2)
    {
        RefreshRoom(arg1.Room);
    }

    /// <summary>
    /// Response to the LeaveRoom request from OnClickClose.
    /// </summary>
    void OnLeaveRoom(RoomManager manager, int code)
    {
        Waiting.Hide();
        HintUtility.ShowHintAtErrorCode(code);
    }

    #endregion

    /// <summary>
    /// Reads m_Room, m_Mode and m_bImOwner, so it depends on an earlier RefreshRoom. The map panel
    /// is hidden only for a non-VIP player in Competition mode. The map button is clickable only by
    /// the owner, and only when UnlockedLineGridRange is set; the lock icon shows when it is null.
    /// An empty LineGridFile shows the random-map entry, and otherwise the entry comes from the
    /// file's define.
    /// </summary>
    public void RefreshMap()
    {
        Misc.SetActive(m_pnlMap.gameObject, m_Mode != GameMode.Competition ||
                          PlayerManager.Instance.MyPlayer.IsValidVip);
        m_btnMap.interactable = m_bImOwner && RoomManager.Instance.UnlockedLineGridRange != null;

        if (string.IsNullOrEmpty(m_Room.LineGridFile))
        {
            m_labMap.text = Language.RandomMap;
            m_imgMap.sprite = m_MapSA.GetSprite("RandomMap");
        }
        else
        {
            var data = DefineManager.Instance.GetDefine<LineGridFileDefine>(m_Room.LineGridFile);
            m_labMap.text = data.DisplayName;
            m_imgMap.sprite = m_MapSA.GetSprite(data.PreviewImage);
        }

        Misc.SetActive(m_labMapLock.gameObject, RoomManager.Instance.UnlockedLineGridRange == null);
    }

    /// <summary>
    /// The mode is read from RoomManager.Instance.Room rather than from R. GetMemberByUserId is
    /// dereferenced directly, so the local user must be a member of the room.
    /// </summary>
    public void RefreshRoom(Room R)
    {
        m_Room = R;
        m_Mode = RoomManager.Instance.Room.Map.GameMode;
        m_bImOwner = m_Room.Owner.UserId == PlayerManager.MyUserId;
        m_labModeName.text = GetRoomName(m_Mode);

        // In Unity, assigning Toggle.isOn raises onValueChanged, so this flag must be set before
        // the toggle loops below.
        m_bRefresh = true;

        m_MyUnion = m_Room.GetMemberByUserId(PlayerManager.MyUserId).Team.Union;

        // Matches toggles by GameObject name. If no name matches, m_SchemIndex keeps its previous
        // value.
        for (int i = 0; i < m_SchemToggles.Length; i++)
        {
            m_SchemToggles[i].interactable = m_bImOwner;
            if (m_SchemToggles[i].name == m_Room.Map.RoomScheme)
            {
                m_SchemToggles[i].isOn = true;
                m_SchemIndex = i;
            }
        }

        bool Visible = m_Room.Option.PropsModeOption == PropsModeOption.Have;
        // The last scheme toggle is visible only when props mode is Have.
        Misc.SetActive(m_SchemToggles[m_SchemToggles.Length - 1].gameObject, Visible);

        for (int i = 0; i < m_ToolsOptionToggles.Length; i++)
        {
            m_ToolsOptionToggles[i].interactable = m_bImOwner;
            // Example: with a props option whose integer value is 1, toggle 1 is on and toggles 0
            // and 2 are off.
            m_ToolsOptionToggles[i].isOn = ((int) m_Room.Option.PropsModeOption) == i;
        }

        // These three read the fields cached above, so they must run after those assignments.
        RefreshStartButton();
        RefreshMember();
        RefreshMap();
        m_bRefresh = false;

        // The carry bag follows tools toggle 0 after it has been set from the room.
        Misc.SetActive(this.m_CardCarryBag.gameObject, m_ToolsOptionToggles[0].isOn);
    }

    private void RefreshMember()
    {
        for (int i = 0; i < m_Pages.Length; i++)
        {
            if (m_Pages[i].m_Schem == m_Room.Map.RoomScheme)
            {
                Misc.SetActive(m_Pages[i].gameObject, true);
                m_Pages[i].Refresh(m_Mode, m_MyUnion, m_bImOwner);
            }
            else
            {
                Misc.SetActive(m_Pages[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// Sets the member label first: Empty gives blank text, NotReady gives Ready and Ready gives
    /// Cancel. An owner's label is then overwritten with Start in Room mode or StartMatch in other
    /// modes. Example: an owner in Competition mode sees StartMatch whatever their state.
    /// </summary>
    private void RefreshStartButton()
    {
        RoomMemberState state = m_Room.GetMemberByUserId(PlayerManager.MyUserId).State;
        switch (state)
        {
            case RoomMemberState.Empty:
                m_labStart.text = "";
                break;
            case RoomMemberState.NotReady:
                m_labStart.text = Language.Ready;
                break;
            case RoomMemberState.Ready:
                m_labStart.text = Language.Cancel;
                break;
        }

        if (m_Mode == GameMode.Room)
        {
            if (m_bImOwner == true)
            {
                m_labStart.text = Language.Start;
            }
            return;
        }

        if (m_bImOwner == true)
        {
            m_labStart.text = Language.StartMatch;
        }
    }


    /// <summary>
    /// MapSelector chooses the map for the mode, scheme and props option. Room mode sends the
    /// selected map's RoomScheme, while other modes keep the room's SchemeName. A code of 0 shows
    /// Waiting until OnNotifyRebuildRoom.
    /// </summary>
    void RebuildRoom(string MapScheme, GameMode Mode, PropsModeOption Option)
    {
        var map = MapSelector.Instance.Select(Mode, MapScheme, Option);

        var roomOption = new RoomOption();
        roomOption.PropsModeOption = Option;
        int code = 0;
        if (Mode == GameMode.Room)
        {
            code = RoomManager.Instance.RebuildRoom(map.RoomScheme, map.Name, roomOption);
        }
        else
        {
            code = RoomManager.Instance.RebuildRoom(m_Room.SchemeName, map.Name, roomOption);
        }

        HintUtility.ShowHintAtErrorCode(code);

        if (code == 0)
        {
            Waiting.Show();
        }
    }

    #region Scheme

    /// <summary>
    /// Ignores the change while RefreshRoom runs and ignores the toggle turning off. When the room
    /// already uses another scheme and more than one member has joined, a dialog asks for
    /// confirmation first. Example: with m_SchemIndex 2 and three members, the dialog opens. On
    /// confirm, m_SchemIndex is not set here; it is updated by the RefreshRoom that follows the
    /// rebuild.
    /// </summary>
    public void OnClickSoloToggle(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        if (m_SchemIndex != 0 && m_Room.JoinedMemberCount > 1)
        {
            ConfirmDialogView.Confirm(Language.ChangeRoomSchem, (bool confirm) => {
                if (confirm)
                {
                    RebuildRoom(m_SchemToggles[0].name, m_Mode, m_Room.Option.PropsModeOption);
                }
                else
                {
                    // This puts back the previous selection on cancel, without running that
                    // toggle's own handler, which would rebuild the room.
                    m_SchemToggles[m_SchemIndex].SetIsOnWithoutNotify(true);
                }
            });
        }
        else
        {
            m_SchemIndex = 0;
            RebuildRoom(m_SchemToggles[0].name, m_Mode, m_Room.Option.PropsModeOption);
        }
    }

    /// <summary>
    /// Same flow as the solo toggle, for scheme index 1.
    /// </summary>
    public void OnClick1V1Toggle(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        if (m_SchemIndex != 1 && m_Room.JoinedMemberCount > 1)
        {
            ConfirmDialogView.Confirm(Language.ChangeRoomSchem, (bool confirm) =>
            {
                if (confirm)
                {
                    RebuildRoom(m_SchemToggles[1].name, m_Mode, m_Room.Option.PropsModeOption);
                }
                else
                {
                    m_SchemToggles[m_SchemIndex].SetIsOnWithoutNotify(true);
                }
            });
        }
        else
        {
            m_SchemIndex = 1;
            RebuildRoom(m_SchemToggles[1].name, m_Mode, m_Room.Option.PropsModeOption);
        }
    }

    /// <summary>
    /// Same flow as the solo toggle, for scheme index 2.
    /// </summary>
    public void OnClick2V2Toggle(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        if (m_SchemIndex != 2 && m_Room.JoinedMemberCount > 1)
        {
            ConfirmDialogView.Confirm(Language.ChangeRoomSchem, (bool confirm) => {
                if (confirm)
                {
                    RebuildRoom(m_SchemToggles[2].name, m_Mode, m_Room.Option.PropsModeOption);
                }
                else
                {
                    m_SchemToggles[m_SchemIndex].SetIsOnWithoutNotify(true);
                }
            });
        }
        else
        {
            m_SchemIndex = 2;
            RebuildRoom(m_SchemToggles[2].name, m_Mode, m_Room.Option.PropsModeOption);
        }
    }

    /// <summary>
    /// Same flow as the solo toggle, for scheme index 3.
    /// </summary>
    public void OnClick3V3Toggle(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        if (m_SchemIndex != 3 && m_Room.JoinedMemberCount > 1)
        {
            ConfirmDialogView.Confirm(Language.ChangeRoomSchem, (bool confirm) => {
                if (confirm)
                {
                    RebuildRoom(m_SchemToggles[3].name, m_Mode, m_Room.Option.PropsModeOption);
                }
                else
                {
                    m_SchemToggles[m_SchemIndex].SetIsOnWithoutNotify(true);
                }
            });
        }
        else
        {
            m_SchemIndex = 3;
            RebuildRoom(m_SchemToggles[3].name, m_Mode, m_Room.Option.PropsModeOption);
        }
    }

    #endregion

    #region Prop

    /// <summary>
    /// The hint is shown before the m_bRefresh check, so it also appears when RefreshRoom turns
    /// this toggle on. The rebuild keeps the current scheme.
    /// </summary>
    public void OnClickHaveProps(bool Value)
    {
        if (Value)
            UIBubbleHintView.ShowBubbleHint(m_CardCarryBag.GetComponent<RectTransform>(), Language.CarryCardHint, 2000);
        if (m_bRefresh || Value == false)
        {
            return;
        }

        RebuildRoom(m_Room.Map.RoomScheme, m_Mode, PropsModeOption.Have);
    }

    /// <summary>
    /// Unlike the Have and Random options, this rebuild switches to the scheme named by toggle 0
    /// instead of keeping the current one.
    /// </summary>
    public void OnClickNoneProps(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        RebuildRoom(m_SchemToggles[0].name, m_Mode, PropsModeOption.NotHave);
    }

    /// <summary>
    /// Rebuilds with the current scheme and the random props option.
    /// </summary>
    public void OnClickRandomProps(bool Value)
    {
        if (m_bRefresh || Value == false)
        {
            return;
        }

        RebuildRoom(m_Room.Map.RoomScheme, m_Mode, PropsModeOption.Rand);
    }

    #endregion

    /// <summary>
    /// On success the view stays open behind Waiting until OnNotifyAfterLeaveRoom closes it; on
    /// failure it only shows the error hint.
    /// </summary>
    public void OnClickClose()
    {
        var code = RoomManager.Instance.LeaveRoom();

        if (code == 0)
        {
            Waiting.Show();
            return;
        }

        HintUtility.ShowHintAtErrorCode(code);
    }

    /// <summary>
    /// A map chosen there comes back through the select-grid events, which both call RefreshMap.
    /// </summary>
    public void OnClickGrid()
    {
        UIViewManager.ShowView("UISelectMapGridView");
    }
}
