public static class GuideConsts
{
    /// <summary>
    /// 新手引导战斗
    /// </summary>
    public const string GuideFightMissionName = "Guide_MainMission0_GuideFight";
    /// <summary>
    /// 破釜沉舟
    /// </summary>
    public const string FinalGuideMissionName = "Guide_FinalMainMission";

    /// <summary>
    /// 战斗快结束了，快加速
    /// </summary>
    public const string Guide_Fight0 = "Guide_Fight0";

    /// <summary>
    /// 可以使用道具
    /// </summary>
    public const string Guide_Fight1 = "Guide_Fight1";

    /// <summary>
    /// 请及时收下奖励
    /// </summary>
    public const string Guide_Fight_Overtime = "Guide_Fight_Overtime";

    /// <summary>
    /// Unlike the other keys, these values drop the Guide_ prefix that the field names carry.
    /// </summary>
    public const string Guide_GetDefaultDisguise0 = "Default_Disguise0";
    public const string Guide_GetDefaultDisguise1 = "Default_Disguise1";

    /// <summary>
    /// 引导专用地图名称（三个道具）
    /// </summary>
    public const string GuideMapName = "Map_Guide_Props";

    /// <summary>
    /// The value is exactly the field name.
    /// </summary>
    public const string SkipGuide = "SkipGuide";
}
