using System;
using UnityEngine;

/// <summary>
/// One emoji of the popup, named by its sprite; OnClick is its button.
/// </summary>
public class EmojiItem : MonoBehaviour
{
    public event Action<EmojiItem> OnClickEvent;

    [SerializeField]
    private string emojiName;

    public string EmojiName => this.emojiName;

    public void OnClick() => this.OnClickEvent?.Invoke(this);
}
