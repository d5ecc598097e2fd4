/// <summary>
/// Manual has the implicit value 0, so an unset SkipGuideType means manual handling.
/// </summary>
public enum SkipGuideType
{
    /// <summary>
    /// 手动处理
    /// </summary>
    Manual,
    /// <summary>
    /// 自动跳转
    /// </summary>
    Auto,
}
