// 投放平台特殊登录类型
public static class MyAppLoginType
{
    /// <summary>
    /// These are plain int values, so a default int of 0 matches QQ.
    /// </summary>
    public const int QQ = 0;
    public const int WeiXin = 1;
}
