using System.Collections.Generic;
using System.Linq;
using Models;
using UnityEngine;

/// <summary>
/// The cell items of one board by their point, and whether the player may connect them now.
/// </summary>
public class CellCtrller
{
    private readonly Dictionary<LinePoint, CellItem> _items = new Dictionary<LinePoint, CellItem>();

    public bool Operable { get; set; }

    public IEnumerable<CellItem> Items => this._items.Values;

    public void Add(CellItem item) => this._items[item.LinePoint] = item;

    public void Clear() => this._items.Clear();

    public CellItem GetCellItemUI(LinePoint point) => this._items.TryGetValue(point, out var item) ? item : null;

    public Vector3 GetCellPosition(LinePoint point) => this.GetCellItemUI(point)?.transform.position ?? Vector3.zero;

    public Vector3[] GetCornersPosition(List<LinePoint> points) => points.Select(this.GetCellPosition).ToArray();

    /// <summary>
    /// The cell is gone: its item is hidden.
    /// </summary>
    public void SetCellNull(LinePoint point) => this.GetCellItemUI(point)?.gameObject.SetActive(false);

    /// <summary>
    /// The blink is art only.
    /// </summary>
    public void BlinkCell(LinePoint point)
    {
    }
}
