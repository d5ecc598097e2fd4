/*
 * Init clears the flag and subscribes to the fight chat channel, after which any message sets it;
 * UnInit unsubscribes, and calling Init twice without UnInit adds the handler twice.
 */
using System;
using AppCore;
using Common;
using Models;
using UnityEngine;

/// <summary>
/// The fight chat's small frame: whether a message came in during this fight.
/// </summary>
public class ThumbChatMessageList : MonoBehaviour
{
    public event Action<bool> ReceivedMsgChanged;

    public bool ReceivedMsg { get; private set; }

    public void Init()
    {
        this.SetReceivedMsg(false);
        Singleton<FightChatChannel>.Instance.OnRecvMessage += this.OnRecvMessage;
    }

    public void UnInit()
    {
        Singleton<FightChatChannel>.Instance.OnRecvMessage -= this.OnRecvMessage;
    }

    private void OnRecvMessage(ChatMessage message) => this.SetReceivedMsg(true);

    private void SetReceivedMsg(bool received)
    {
        this.ReceivedMsg = received;
        // This fires on every message, not only when the value changes.
        this.ReceivedMsgChanged?.Invoke(received);
    }
}
