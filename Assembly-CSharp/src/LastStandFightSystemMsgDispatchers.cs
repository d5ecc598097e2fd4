/*
 * Subscribes to a LastStandFightController's hunt-enabled and player-out events and forwards each
 * as text to FightSystemMsgHandlersManager.Dispatch, tagged with one of two Dispatcher objects
 * whose MsgType is what each handler's Accept compares. Init must run before any notice can
 * arrive, and UnInit removes the subscriptions again.
 */
using System.Collections.Generic;
using AppCore.Controllers;
using Models;

/// <summary>
/// Turns the last stand's notices into fight system messages: the hunt's opening as a hint, a
/// player out of the fight as a chat text.
/// </summary>
public class LastStandFightSystemMsgDispatchers
{
    private readonly Dispatcher _hint = new Dispatcher(FightSystemMsgType.Hint);
    private readonly Dispatcher _chat = new Dispatcher(FightSystemMsgType.Chat);
    private LastStandFightController _controller;
    private FightSystemMsgHandlersManager _manager;

    public void Init(LastStandFightController controller, FightSystemMsgHandlersManager manager)
    {
        this._controller = controller;
        this._manager = manager;
        this._hint.Init();
        this._chat.Init();
        controller.OnNotifyHuntEnabled += this.OnNotifyHuntEnabled;
        controller.OnNotifyPlayerOut += this.OnNotifyPlayerOut;
    }

    /// <summary>
    /// Safe to call before Init.
    /// </summary>
    public void UnInit()
    {
        // _controller is null until Init and again after an UnInit, so a second UnInit returns
        // here instead of unsubscribing twice.
        if (this._controller == null)
        {
            return;
        }
        this._controller.OnNotifyHuntEnabled -= this.OnNotifyHuntEnabled;
        this._controller.OnNotifyPlayerOut -= this.OnNotifyPlayerOut;
        this._controller = null;
        this._hint.UnInit();
        this._chat.UnInit();
    }

    private void OnNotifyHuntEnabled(LastStandFightController controller)
    {
        this._manager.Dispatch(this._hint, Language.LastStandHintMsg1);
    }

    /// <summary>
    /// Only the leaving player's nickname is used, as the one argument of the format text; the
    /// attackers list is ignored.
    /// </summary>
    private void OnNotifyPlayerOut(LastStandFightController controller, LastStandModeFightContext outPlayer, List<int> attackers)
    {
        this._manager.Dispatch(this._chat, string.Format(Language.LastStandSystemChatMsg1, outPlayer.Nickname));
    }

    private class Dispatcher : IFightSystemMsgDispatcher
    {
        /// <summary>
        /// A dispatcher carries nothing but its message type; its Init and UnInit do nothing.
        /// </summary>
        public Dispatcher(FightSystemMsgType msgType) => this.MsgType = msgType;

        public FightSystemMsgType MsgType { get; }

        public void Init()
        {
        }

        public void UnInit()
        {
        }
    }
}
