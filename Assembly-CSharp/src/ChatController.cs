/*
 * Routes incoming chat messages to one channel per chat type and to any registered filters. Init
 * must run before any other call: it builds the ChatType-keyed channel table from the channel
 * singletons, creates the filter list and subscribes to ChatManager's receive event, and UnInit
 * reverses all of this. Each received message goes first to the channel for its type and then to
 * every filter whose Flag shares a bit with that type. SwitchChannel moves the single focus flag
 * from one channel to another.
 */
using AppCore;
using AppCore.Utility;
using Common;
using Models;
using System.Collections.Generic;
using UnityEngine;

public class ChatController : Singleton<ChatController>
{
    /// <summary>
    /// Keyed by each channel's own ChatType, so there is at most one channel per type.
    /// </summary>
    private Dictionary<ChatType, IChatChannel> _channels;
    /// <summary>
    /// Filters are called in registration order, and duplicates are kept, so a filter registered
    /// twice is called twice per message.
    /// </summary>
    private List<IChatTypeFilter> _chatTypeFilters;

    public IChatChannel FocusChannel { get; internal set; }

    public void Init()
    {
        // Replaces any earlier table without un-initialising its channels, so call UnInit before
        // calling Init again.
        _channels = new Dictionary<ChatType, IChatChannel>(new ChatTypeEqualityComparer());
        // Each Init result is stored under the ChatType it reports; if two report the same type,
        // the earlier one is kept.
        AddChannel(Singleton<FamilyChatChannel>.Instance.Init());
        AddChannel(Singleton<PrivateChatChannel>.Instance.Init());
        AddChannel(Singleton<RoomChatChannel>.Instance.Init());
        AddChannel(Singleton<WorldChatChannel>.Instance.Init());
        AddChannel(Singleton<FightChatChannel>.Instance.Init());

        _chatTypeFilters = new List<IChatTypeFilter>();

        // Subscribing last means no message can arrive before the channels and the filter list
        // exist.
        ChatManager.Instance.OnReceiveMessage += OnReceiveMessage;
    }

    public void UnInit()
    {
        // Unsubscribing first stops messages from being dispatched while the channels are being
        // torn down.
        ChatManager.Instance.OnReceiveMessage -= OnReceiveMessage;
        foreach (var (_, channel) in _channels)
        {
            channel.UnInit();
        }
        _channels.Clear();
        _chatTypeFilters.Clear();
    }

    public void RegisterChatTypeFilter(IChatTypeFilter filter)
    {
        _chatTypeFilters.Add(filter);
    }

    public void UnregisterChatTypeFilter(IChatTypeFilter filter)
    {
        // Removes only the first matching entry and ignores filters that were never registered.
        _chatTypeFilters.Remove(filter);
    }

    /// <summary>
    /// Unfocuses the previous channel. For an unknown type FocusChannel becomes null, and
    /// ChatType.Unkown does so without a warning.
    /// </summary>
    public IChatChannel SwitchChannel(ChatType chatType)
    {
        var channel = GetChatChannel(chatType);
        if (FocusChannel != null)
        {
            FocusChannel.IsFocus = false;
        }
        FocusChannel = channel;
        if (channel != null)
        {
            channel.IsFocus = true;
        }
        return channel;
    }

    public void DoRecvMsg(ChatMessage message)
    {
        // An unknown type only logs a warning, and the filters below still see the message.
        if (_channels.TryGetValue(message.ChatType, out var channel))
        {
            channel.DoRecvMessage(message);
        }
        else
        {
            UnityEngine.Debug.LogWarningFormat("{0} Not Exist Channel Receiver", message.ChatType);
        }

        // Filters must not register or unregister inside OnRecvMessage, because List enumeration
        // throws if the list changes during the loop.
        foreach (var filter in _chatTypeFilters)
        {
            // Because the match is a bitwise AND, one filter can watch several chat types at once.
            if ((filter.Flag & message.ChatType) != 0)
            {
                filter.OnRecvMessage(message);
            }
        }
    }

    private void AddChannel(IChatChannel chatChannel)
    {
        if (!_channels.ContainsKey(chatChannel.ChatType))
        {
            _channels.Add(chatChannel.ChatType, chatChannel);
        }
    }

    private IChatChannel GetChatChannel(ChatType chatType)
    {
        // Returns null for an unknown type; ChatType.Unkown is treated as an expected "no channel"
        // value and is not logged.
        if (_channels.TryGetValue(chatType, out var channel))
        {
            return channel;
        }
        else if (chatType != ChatType.Unkown)
        {
            UnityEngine.Debug.LogWarningFormat("{0} Not Exist Channel Receiver", chatType);
        }
        return null;
    }

    private void OnReceiveMessage(ChatManager chatManager, ChatMessage message)
    {
        // Adapts ChatManager's event signature to DoRecvMsg; the sender is ignored.
        DoRecvMsg(message);
    }

    /// <summary>
    /// Compares ChatType values directly and hashes them by their underlying int value.
    /// </summary>
    private class ChatTypeEqualityComparer : IEqualityComparer<ChatType>
    {
        public bool Equals(ChatType x, ChatType y)
        {
            return x == y;
        }

        public int GetHashCode(ChatType obj)
        {
            return (int)obj;
        }
    }
}
