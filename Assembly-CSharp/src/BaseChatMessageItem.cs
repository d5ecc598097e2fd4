using Models;
using UnityEngine;

/// <summary>
/// One row of a chat message list.
/// </summary>
public abstract class BaseChatMessageItem : MonoBehaviour
{
    public abstract void RefreshMessage(ChatMessage msg);
}
