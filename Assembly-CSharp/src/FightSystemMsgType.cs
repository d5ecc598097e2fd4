/// <summary>
/// Backed by int. Undefined is 0, which is also the value of an unset field.
/// </summary>
public enum FightSystemMsgType : int
{
    /// <summary>
    /// 未定义
    /// </summary>
    Undefined = 0,
    /// <summary>
    /// 提示
    /// </summary>
    Hint = 1,
    /// <summary>
    /// 聊天文本
    /// </summary>
    Chat = 2,
}
