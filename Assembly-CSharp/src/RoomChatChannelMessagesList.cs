/*
 * Fills the scroll view's content with one pooled row per room message. Init adds the messages
 * already kept, then follows RoomChatChannel.OnRecvMessage. UnInit stops following and returns
 * every row to the pool, so the two calls go in pairs.
 */
using AppCore.Common;
using Common;
using Models;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room channel's messages as rows of a list: those kept so far on Init, then each one received.
/// </summary>
public class RoomChatChannelMessagesList : MonoBehaviour
{
    [SerializeField] private string msgItemResPath = "Views/Items/ChatMessageItem";
    [SerializeField] private ScrollRect msgScrollView;

    public void Init()
    {
        foreach (var message in Singleton<RoomChatChannel>.Instance.Messages)
        {
            this.AddItem(message);
        }
        Singleton<RoomChatChannel>.Instance.OnRecvMessage += this.AddItem;
    }

    public void UnInit()
    {
        Singleton<RoomChatChannel>.Instance.OnRecvMessage -= this.AddItem;
        // Each child is detached before it is freed, so childCount drops and the loop reaches 0.
        while (this.msgScrollView.content.childCount > 0)
        {
            var child = this.msgScrollView.content.GetChild(0);
            child.SetParent(null);
            GameObjectPool.Free(child.gameObject);
        }
    }

    private void AddItem(ChatMessage message)
    {
        var item = GameObjectPool.Allocate(this.msgItemResPath);
        item.transform.SetParent(this.msgScrollView.content);
        // Reparenting keeps the world scale, so the local scale is reset to one.
        item.transform.localScale = Vector3.one;
        item.GetComponent<BaseChatMessageItem>().RefreshMessage(message);
        item.SetActive(true);
    }
}
