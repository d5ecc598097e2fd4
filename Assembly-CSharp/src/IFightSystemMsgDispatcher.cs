/// <summary>
/// Declares a fight system message source of one FightSystemMsgType, with Init and UnInit lifecycle
/// calls.
/// </summary>
public interface IFightSystemMsgDispatcher
{
    FightSystemMsgType MsgType { get; }
    void Init();
    void UnInit();
}
