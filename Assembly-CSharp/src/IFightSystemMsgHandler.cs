/// <summary>
/// Declares a handler that chooses, through Accept, which dispatchers it serves and handles their
/// message text.
/// </summary>
public interface IFightSystemMsgHandler
{
    void Init();
    void UnInit();
    bool Accept(IFightSystemMsgDispatcher dispatcher);
    void DoHandle(string msgContent);
}
