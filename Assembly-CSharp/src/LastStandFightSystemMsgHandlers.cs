/*
 * Holds one hint handler and one chat handler. Init registers each with the
 * FightSystemMsgHandlersManager singleton and UnInit unregisters each. A handler accepts a
 * dispatcher when their MsgType values are equal, so hint-typed text is shown as a hint and
 * chat-typed text goes into the fight chat.
 */
using AppCore;
using Common;
using Models;

/// <summary>
/// The last stand's system message handlers: hints shown as hints, chat texts put in the fight
/// chat as the system's.
/// </summary>
public class LastStandFightSystemMsgHandlers
{
    private readonly IFightSystemMsgHandler[] _handlers = { new HintHandler(), new ChatHandler() };

    public void Init()
    {
        foreach (var handler in this._handlers)
        {
            handler.Init();
        }
    }

    public void UnInit()
    {
        foreach (var handler in this._handlers)
        {
            handler.UnInit();
        }
    }

    private abstract class BaseHandler : IFightSystemMsgHandler
    {
        protected abstract FightSystemMsgType MsgType { get; }

        public void Init() => Singleton<FightSystemMsgHandlersManager>.Instance.Register(this);

        public void UnInit() => Singleton<FightSystemMsgHandlersManager>.Instance.Unregister(this);

        /// <summary>
        /// For example, the Dispatcher built with FightSystemMsgType.Chat matches ChatHandler and
        /// is refused by HintHandler.
        /// </summary>
        public bool Accept(IFightSystemMsgDispatcher dispatcher) => dispatcher.MsgType == this.MsgType;

        public abstract void DoHandle(string msgContent);
    }

    private class HintHandler : BaseHandler
    {
        protected override FightSystemMsgType MsgType => FightSystemMsgType.Hint;

        public override void DoHandle(string msgContent) => HintUtility.ShowHint(msgContent);
    }

    private class ChatHandler : BaseHandler
    {
        protected override FightSystemMsgType MsgType => FightSystemMsgType.Chat;

        public override void DoHandle(string msgContent)
        {
            // The text is delivered to the fight chat channel as if it had been received, with
            // ChatType.Fight and an empty ChatContact as sender.
            Singleton<FightChatChannel>.Instance.DoRecvMessage(new ChatMessage { ChatType = ChatType.Fight, Sender = new ChatContact(), Content = msgContent });
        }
    }
}
