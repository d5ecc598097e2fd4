namespace Models
{
    /// <summary>
    /// Daily is 0; the values are implicit ordinals, so append new types after Switch.
    /// </summary>
    public enum MissionType
    {
        Daily,          // 日常
        Weekly,         // 周常
        Chapter,        // 章节
        Activity,       // 活动
        MainGuide,      // 主引导
        SideGuide,      // 次引导
        HiddenGuide,    // 隐藏引导
        UnlockFunctionSystem, // 解锁功能系统
        Switch,        // 控件开关
    }
}
