/*
 * Operation log reasons: Regist is explicitly 1 and each later member counts up from it, so Login
 * is 2, ChooseNoNeedGuide is 15, and zero has no name.
 */
namespace Models
{
    public enum OperationLogReason
    {
        Regist = 1,
        Login,
        EnterBattle,
        CreatePlayer,
        UsePVPPropsSkill,
        UsePVEPropsSkill,
        StartGuide,
        OpenTakeDefaultRoleUI,
        FinishGuideMission,
        ClickCreateRole,
        EnterGame,
        ClickSkipGuideFight,
        ShowViewNeedGuideView,
        ChooseNeedGuide,
        ChooseNoNeedGuide,
    }
}
