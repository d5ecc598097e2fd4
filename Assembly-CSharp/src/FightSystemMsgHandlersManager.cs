using System.Collections.Generic;
using Common;

/// <summary>
/// Hands each fight system message a dispatcher delivers to the handlers that accept that
/// dispatcher.
/// </summary>
public class FightSystemMsgHandlersManager : Singleton<FightSystemMsgHandlersManager>
{
    private readonly List<IFightSystemMsgHandler> _handlers = new List<IFightSystemMsgHandler>();

    public void Register(IFightSystemMsgHandler handler) => this._handlers.Add(handler);

    public void Unregister(IFightSystemMsgHandler handler) => this._handlers.Remove(handler);

    public void Dispatch(IFightSystemMsgDispatcher dispatcher, string msgContent)
    {
        foreach (var handler in this._handlers.ToArray())
        {
            if (handler.Accept(dispatcher))
            {
                handler.DoHandle(msgContent);
            }
        }
    }
}
