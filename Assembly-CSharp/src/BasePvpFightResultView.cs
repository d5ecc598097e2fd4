/*
 * Shared settlement screen for PvP-style fights. SetSettleData frees the previously spawned record
 * rows, lets the subclass build new ones from the settle message, and then re-fires the active
 * toggle so the per-row buttons match it. While the view is open it listens for room-leave and
 * replay-data responses. These handlers are added in DoOpenStart and removed in DoCloseStart. Rows
 * are taken from GameObjectPool through GetRecordItem and returned to it in CleanItems, and
 * subclasses report their current rows through GetItems.
 */
using System.Collections.Generic;
using System.Linq;
using AppCore;
using AppCore.Common;
using AppCore.Controllers;
using Common;
using DG.Tweening;
using Models;
using Models.Msgs;
using UnityEngine;
using UnityEngine.UI;
using UI.View;

/// <summary>
/// Pvn,Pvp结算界面公共类
/// </summary>
public abstract class BasePvpFightResultView : BaseFightResultView
{
    [SerializeField] private GameObject title;
    [SerializeField] private AudioClip showSound;
    [SerializeField] public AudioClip winSettleSound;
    [SerializeField] public AudioClip loseSettleSound;
    [SerializeField] private ToggleGroup _toggleGroup;

    public void SetSettleData(INotifyFightSettleMsg data)
    {
        CleanItems();
        DoSetSettleData(in data);
        RefreshTogglesStatus();
    }

    private void Update()
    {
        var index = transform.GetSiblingIndex();
        // The title is shown only while this view is the last child of its parent. This is checked
        // every frame because other views can be added or reordered after it.
        title.gameObject.SetActive(index == transform.parent.childCount - 1);
    }

    protected override void DoOpenStart()
    {
        base.DoOpenStart();
        Singleton<RoomManager>.Instance.OnLeaveRoom += OnLeaveRoomRsp;
        Singleton<FightReplayController>.Instance.OnGetFightReplayDataRsp += OnGetFightReplayDataRsp;

        //关闭主场景音乐
        GameMusic.GetInstance().Stop();
    }

    protected override void DoOpenComplete()
    {
        base.DoOpenComplete();
        // Reapplies the first active toggle's button visibility once the open has finished.
        RefreshTogglesStatus();
        Singleton<UnlockAchievementCheck>.Instance.Check();
    }

    protected override void DoCloseStart()
    {
        Singleton<FightReplayController>.Instance.OnGetFightReplayDataRsp -= OnGetFightReplayDataRsp;
        Singleton<RoomManager>.Instance.OnLeaveRoom -= OnLeaveRoomRsp;
        UIViewManager.HidView("UIDroppedBoxInfoView");
        base.DoCloseStart();
    }

    protected override void DoCloseComplete()
    {
        CleanItems();
        base.DoCloseComplete();
    }

    protected abstract void GetItems(List<FightRecordBaseItem> items);

    protected override void DoMatchAgain(UIBaseView view)
    {
        // Outside a room this starts a quick match on a Fun-mode "Solo" map, and the result code
        // goes to the hint helper whether or not it succeeded. Inside a room, only the owner
        // restarts, by pressing the room view's start. Anyone else gets no action.
        if (Singleton<RoomManager>.Instance.Room == null)
        {
            var map = Singleton<MapSelector>.Instance.Select(GameMode.Fun, "Solo", default);
            var code = Singleton<FightMatchManager>.Instance.StartQuickMatch(map.Name);
            HintUtility.ShowHintAtErrorCode(code);
            if (code == (int)ErrorCode.Success)
                Waiting.Show();
        }
        else if (Singleton<RoomManager>.Instance.Room.Owner.IsOwner)
        {
            var roomView = (UIRoomView)UIViewManager.GetInstance().GetView("UIRoomView");
            roomView.OnClickStart();
        }
    }

    protected override void DoReplay()
    {
        var code = Singleton<FightReplayController>.Instance.GetFightReplayData(FightId);
        if (code == (int)ErrorCode.Success)
        {
            Waiting.Show();
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(code);
        }
    }

    protected T GetRecordItem<T>(string itemPath, Transform parent) where T : FightRecordBaseItem
    {
        // The pooled object is reparented and its scale and position are reset so that a reused
        // row sits at the parent's origin at unit scale. All three optional buttons start hidden,
        // and ShowBtn reveals them later.
        var itemGo = GameObjectPool.Allocate(itemPath, null);
        var item = itemGo.GetComponent<T>();
        item.transform.SetParent(parent);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.SetBtnActive(FightRecordBaseItem.ButtonType.GiveLike, false);
        item.SetBtnActive(FightRecordBaseItem.ButtonType.AddFriend, false);
        item.SetBtnActive(FightRecordBaseItem.ButtonType.ReportCheater, false);
        return item;
    }

    protected abstract void DoSetSettleData(in INotifyFightSettleMsg data);

    private void RefreshTogglesStatus()
    {
        if (_toggleGroup.AnyTogglesOn())
        {
            // Only the first active toggle gets onValueChanged(true). The enumerator is disposed
            // by hand because no foreach is used here.
            var toggles = _toggleGroup.ActiveToggles().GetEnumerator();
            if (toggles.MoveNext())
            {
                toggles.Current?.onValueChanged?.Invoke(true);
            }
            toggles.Dispose();
        }
    }

    private void CleanItems()
    {
        // Fills a pooled list with the subclass's rows, then detaches each row, calls UnInit on it
        // and frees it to the pool. The finally block returns the list even if a row throws.
        var items = ListPool<FightRecordBaseItem>.Instance.Rent();
        try
        {
            GetItems(items);
            foreach (var item in items)
            {
                item.transform.SetParent(null);
                item.UnInit();
                GameObjectPool.Free(item.gameObject);
            }
        }
        finally
        {
            ListPool<FightRecordBaseItem>.Instance.Return(items);
        }
    }

    private void OnLeaveRoomRsp(RoomManager manager, int code)
    {
        // A failed leave reopens the room view, and a successful one hides the mode-selection
        // view. The result view closes in both cases.
        if (code != (int)ErrorCode.Success)
            UIViewManager.ShowView("UIRoomView");
        else
            UIViewManager.HidView(UIChooseFightModeView.VIEW_NAME);
        Close();
    }

    private void OnGetFightReplayDataRsp(int errorCode, IReplayPlayer player)
    {
        // Hides the wait indicator shown by DoReplay. On success it opens the replay view and
        // passes it the player.
        Waiting.Hide();
        if (errorCode == (int)ErrorCode.Success)
        {
            var view = (FightReplayView)UIViewManager.ShowView("FightReplayView");
            view.SetPlayer(player);
        }
        else
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
        }
    }

    public void OnClickGiveLike(bool isOn)
    {
        ShowBtn(FightRecordBaseItem.ButtonType.GiveLike, isOn);
    }

    public void OnClickAddFriend(bool isOn)
    {
        ShowBtn(FightRecordBaseItem.ButtonType.AddFriend, isOn);
    }

    public void OnClickReportCheater(bool isOn)
    {
        ShowBtn(FightRecordBaseItem.ButtonType.ReportCheater, isOn);
    }

    /// <summary>
    /// Applies to every row that GetItems reports, so one toggle switches that button on or off for
    /// all players at once.
    /// </summary>
    private void ShowBtn(FightRecordBaseItem.ButtonType btnType, bool show)
    {
        var items = ListPool<FightRecordBaseItem>.Instance.Rent();
        try
        {
            GetItems(items);
            foreach (var item in items)
            {
                item.SetBtnActive(btnType, show);
            }
        }
        finally
        {
            ListPool<FightRecordBaseItem>.Instance.Return(items);
        }
    }
}
