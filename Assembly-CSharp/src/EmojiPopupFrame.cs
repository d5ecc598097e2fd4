using System;
using UnityEngine;

/// <summary>
/// The fight chat's emoji popup: its EmojiItem children, each click passed on.
/// </summary>
public class EmojiPopupFrame : MonoBehaviour
{
    public event Action<EmojiItem> OnClickEvent;

    public void SetItems()
    {
        foreach (var item in this.GetComponentsInChildren<EmojiItem>(true))
        {
            item.OnClickEvent -= this.OnClickItem;
            item.OnClickEvent += this.OnClickItem;
        }
    }

    private void OnClickItem(EmojiItem item) => this.OnClickEvent?.Invoke(item);
}
