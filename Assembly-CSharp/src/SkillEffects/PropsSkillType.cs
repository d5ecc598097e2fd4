/*
 * Numbers the props skill kinds: Default is 0 and each named skill takes a distinct value from 1
 * through 15, so casting a stored integer outside that range gives an unnamed value.
 */
namespace SkillEffects
{
    public enum PropsSkillType
    {
        Default = 0,
        ChongLieSkill = 1,
        ZhaDanSkill = 2,
        ZhiNanZhenSkill = 3,
        LuoPanSkill = 4,
        MengYanSkill = 5,
        KongJianTunShiSkill = 6,
        JingQueDaJiSkill = 7,
        TongHuaSkill = 8,
        ZhangAiSkill = 9,
        DongJieSkill = 10,
        WuDiSkill = 11,
        ChuiZiSkill = 12,
        ShiZiPaoSkill = 13,
        ZhaYaoSkill = 14,
        MagicStickSkill = 15,
    }
}
