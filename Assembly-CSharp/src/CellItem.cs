using System;
using Models;
using Models.Interface;
using UnityEngine;

/// <summary>
/// One cell of a board: the cell it shows, clicked through OnClick (its button).
/// </summary>
public class CellItem : MonoBehaviour
{
    public event Action<CellItem> OnClickEvent;

    public ILineCell CellData { get; private set; }

    public LinePoint LinePoint => this.CellData.LinePoint;

    public float UIScale => this.transform.localScale.x;

    public void Init(ILineCell cell)
    {
        this.CellData = cell;
        // A cell gone before the board is shown (a returned fight) shows no item.
        this.gameObject.SetActive(!cell.IsEmpty);
    }

    public void OnClick()
    {
        this.OnClickEvent?.Invoke(this);
    }
}
