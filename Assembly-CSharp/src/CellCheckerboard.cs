using System;
using System.Collections;
using System.Collections.Generic;
using AppCore;
using AppCore.Controllers;
using Common;
using Models;
using Models.Interface;
using UnityEngine;

/// <summary>
/// The board of one player: a CellItem for each cell of its grid. On my board a click selects a
/// cell and a click on a second one asks the controller to connect the two; a connection the
/// controller announces for this board's union takes the two cells off.
/// </summary>
public class CellCheckerboard : MonoBehaviour
{
    public event Action<CellItem> OnClickCellItemEvent;

    private CellItem _selected;

    public CellCtrller CellCtrller { get; } = new CellCtrller();

    public IFightContext FightContext { get; private set; }

    public ILineGrid LineGrid { get; private set; }

    public virtual void Init(IFightContext context, ILineGrid lineGrid, bool isSelf, bool isSpectate = false, GameType gameType = GameType.PVP)
    {
        this.FightContext = context;
        this.LineGrid = lineGrid;
        this.CellCtrller.Operable = isSelf && !isSpectate;
        foreach (var cell in lineGrid)
        {
            var item = new GameObject("Cell" + cell.Id).AddComponent<CellItem>();
            item.transform.SetParent(this.transform);
            item.Init(cell);
            item.OnClickEvent += this.OnClickCellItem;
            this.CellCtrller.Add(item);
        }
        var ctrller = Singleton<FightManager>.Instance.Controller;
        if (ctrller != null)
        {
            ctrller.OnNotifyConnectLineCell += this.OnNotifyConnectLineCell;
            ctrller.OnConnectLineCell += this.OnConnectLineCell;
        }
    }

    /// <summary>
    /// Safe to call on a board never set up.
    /// </summary>
    public virtual void UnInit()
    {
        var ctrller = Singleton<FightManager>.Instance.Controller;
        if (ctrller != null)
        {
            ctrller.OnNotifyConnectLineCell -= this.OnNotifyConnectLineCell;
            ctrller.OnConnectLineCell -= this.OnConnectLineCell;
        }
        foreach (var item in this.CellCtrller.Items)
        {
            Destroy(item.gameObject);
        }
        this.CellCtrller.Clear();
        this._selected = null;
    }

    public virtual void UpdateComboInfoAndTotalValidCellsCount(bool showComboFloatingText, long endCellId)
    {
        if (showComboFloatingText && this.FightContext.ComboCount > 1)
        {
            this.DoShowComboEffect(this.FightContext.ComboCount, this.FightContext.MaxComboCount, endCellId);
        }
    }

    protected virtual void DoShowComboEffect(int comboCount, int maxComboCount, long endCellId)
    {
    }

    /// <summary>
    /// The connecting line is art only.
    /// </summary>
    public void PlayerConnectEffect(Vector3[] path, bool isSelf, float durationMs)
    {
    }

    /// <summary>
    /// The blast is art only.
    /// </summary>
    public void PlayBombEffect(Vector3 position)
    {
    }

    /// <summary>
    /// The mask is art only.
    /// </summary>
    public void ShowBlackMask(bool show, long durationMs)
    {
    }

    /// <summary>
    /// The board takes no move until the system reshuffle's lock ends.
    /// </summary>
    public void JinShouCountdown(double durationMs)
    {
        this.CellCtrller.Operable = false;
        this.StartCoroutine(this.UnlockAfter((float)(durationMs / 1000d)));
    }

    private IEnumerator UnlockAfter(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        this.CellCtrller.Operable = true;
    }

    private void OnClickCellItem(CellItem item)
    {
        this.OnClickCellItemEvent?.Invoke(item);
        if (!this.CellCtrller.Operable)
        {
            return;
        }
        if (this._selected == null || this._selected == item)
        {
            this._selected = this._selected == item ? null : item;
            return;
        }
        var start = this._selected;
        this._selected = null;
        HintUtility.ShowHintAtErrorCode(Singleton<FightManager>.Instance.Controller.ConnectLineCell(start.CellData, item.CellData));
    }

    /// <summary>
    /// My connection the server refused is told by its error hint and rolled back: on my board the
    /// cells it took off show again, as the synced grid has them.
    /// </summary>
    private void OnConnectLineCell(IFightController ctrller, int errorCode)
    {
        if (errorCode != ErrorCode.Success && this.FightContext.UserId == PlayerManager.MyUserId)
        {
            HintUtility.ShowHintAtErrorCode(errorCode);
            foreach (var item in this.CellCtrller.Items)
            {
                item.gameObject.SetActive(!ctrller.MyLineGrid.GetCell(item.CellData.Id).IsEmpty);
            }
        }
    }

    private void OnNotifyConnectLineCell(IFightController ctrller, int union, int operatorId, List<LinePoint> path, ILineCell startCell, ILineCell endCell)
    {
        if (union == this.FightContext.Union)
        {
            this.DoConnectLineCells(union, operatorId, path, startCell, endCell);
        }
    }

    public void DoConnectLineCells(int union, int operatorId, List<LinePoint> path, ILineCell startCell, ILineCell endCell)
    {
        this.CellCtrller.SetCellNull(startCell.LinePoint);
        this.CellCtrller.SetCellNull(endCell.LinePoint);
        this.UpdateComboInfoAndTotalValidCellsCount(operatorId == PlayerManager.MyUserId, endCell.Id);
    }
}
