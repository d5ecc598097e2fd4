/*
 * Each channel class is its own singleton through the self-referencing generic, so the world,
 * room, family and fight channels keep separate message lists and focus flags. A received message
 * goes through DoRecvMessage into the capped list and then out on the event. Each subclass sets
 * its ChatType and which ChatManager send method it calls.
 */
using AppCore;
using Common;
using Models;
using System;
using System.Collections.Generic;

/// <summary>
/// What the five chat channels share: the focus flag, the latest messages received (the screens
/// show them when they open) and the receive event. Each channel sends through ChatManager.
/// </summary>
public abstract class BaseChatChannel<T> : Singleton<T>, IChatChannel where T : BaseChatChannel<T>, new()
{
    /// <summary>
    /// Older messages are dropped past this count.
    /// </summary>
    public const int MaxMessageCount = 50;

    /// <summary>
    /// Oldest first, so trimming removes index 0.
    /// </summary>
    private readonly List<ChatMessage> _messages = new List<ChatMessage>();

    public abstract ChatType ChatType { get; }
    public bool IsFocus { get; set; }
    public IReadOnlyList<ChatMessage> Messages => _messages;
    public event Action<ChatMessage> OnRecvMessage;

    public virtual IChatChannel Init()
    {
        return this;
    }

    /// <summary>
    /// Clears the history and focus, so a channel used again starts empty.
    /// </summary>
    public virtual void UnInit()
    {
        _messages.Clear();
        IsFocus = false;
    }

    public virtual void DoRecvMessage(ChatMessage message)
    {
        _messages.Add(message);
        // The message is added before the trim, so the 51st message drops the oldest. The event
        // fires after the trim, so handlers see at most 50.
        if (_messages.Count > MaxMessageCount)
        {
            _messages.RemoveAt(0);
        }
        OnRecvMessage?.Invoke(message);
    }

    public abstract int SendMessage(string msgContent);
}

public class WorldChatChannel : BaseChatChannel<WorldChatChannel>
{
    public override ChatType ChatType => ChatType.World;
    /// <summary>
    /// The result code from ChatManager is returned unchanged.
    /// </summary>
    public override int SendMessage(string msgContent) => ChatManager.Instance.SendChatToWorld(ref msgContent);
}

public class RoomChatChannel : BaseChatChannel<RoomChatChannel>
{
    public override ChatType ChatType => ChatType.Room;
    public override int SendMessage(string msgContent) => ChatManager.Instance.SendToRoom(ref msgContent);
}

public class FamilyChatChannel : BaseChatChannel<FamilyChatChannel>
{
    public override ChatType ChatType => ChatType.Family;
    public override int SendMessage(string msgContent) => ChatManager.Instance.SendChatToFamily(ref msgContent);
}

public class FightChatChannel : BaseChatChannel<FightChatChannel>
{
    public override ChatType ChatType => ChatType.Fight;
    public override int SendMessage(string msgContent) => ChatManager.Instance.SendChatToFight(ref msgContent);
}
