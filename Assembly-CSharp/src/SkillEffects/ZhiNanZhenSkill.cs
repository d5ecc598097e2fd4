/*
 * Draws the same path feedback as LuoPanSkill, but from the one-shot local-target hook. It blinks
 * the start and end cells and plays a connect effect along the corner positions for the skill's
 * Duration.
 */
using System.Collections.Generic;
using AppCore;
using AppCore.PropsSkills;


namespace SkillEffects
{
    public class ZhiNanZhenSkill : BaseSkillEffect
    {
        public ZhiNanZhenSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            var skillData = (AppCore.PropsSkills.ZhiNanZhenSkill)skill;
            DoEffect(skillData, View.MyCheckerboard);
        }

        private void DoEffect(AppCore.PropsSkills.ZhiNanZhenSkill skill, CellCheckerboard board)
        {
            // An empty corner list returns before anything is blinked or drawn.
            if (skill.Corners.Count <= 0)
            {
                return;
            }

            board.CellCtrller.BlinkCell(skill.StartPoint);
            board.CellCtrller.BlinkCell(skill.EndPoint);

            var pathPositions = board.CellCtrller.GetCornersPosition(skill.Corners);

            board.PlayerConnectEffect(pathPositions, true, PropsSkill.Define.Duration);
        }
    }
}
