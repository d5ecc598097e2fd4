/*
 * Declares a chat channel that Init sets up and returns for chaining, which receives and raises
 * messages and sends text.
 */
using Models;
using System;

public interface IChatChannel
{
    ChatType ChatType { get; }
    bool IsFocus { get; set; }
    IChatChannel Init();
    void UnInit();

    void DoRecvMessage(ChatMessage message);
    int SendMessage(string msgContent);
    event Action<ChatMessage> OnRecvMessage;
}
