/*
 * When the local player is the target, places two pooled hit effects at unit scale, one at the
 * skill's start point and one at its end point on the local board. It then updates the board's
 * combo info and valid-cell count with the end cell's id, if that point has a UI cell item.
 */
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using System.Collections.Generic;


namespace SkillEffects
{
    public class ZhaDanSkill : BaseSkillEffect
    {
        public ZhaDanSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            // The cast requires the fired skill to be the AppCore.PropsSkills type of the same
            // name; otherwise it throws InvalidCastException.
            var skillData = (AppCore.PropsSkills.ZhaDanSkill)skill;
            DoEffect(attackerId, skillData, View.MyCheckerboard);
        }

        private void DoEffect(int attackerId, AppCore.PropsSkills.ZhaDanSkill skill, CellCheckerboard board)
        {
            var effectStart = GameObjectPool.Allocate(skill.Define.HitEffect);
            effectStart.transform.SetParent(View.Transform);
            effectStart.transform.localScale = UnityEngine.Vector3.one;
            effectStart.transform.position = board.CellCtrller.GetCellPosition(skill.StartPoint);

            var effectEnd = GameObjectPool.Allocate(skill.Define.HitEffect);
            effectEnd.transform.SetParent(View.Transform);
            effectEnd.transform.localScale = UnityEngine.Vector3.one;
            effectEnd.transform.position = board.CellCtrller.GetCellPosition(skill.EndPoint);

            CellItem cell = board.CellCtrller.GetCellItemUI(skill.EndPoint);
            // With no UI item at the end point the board update is skipped, while the two effects
            // stay placed. The pair-based skills still update in that case, passing 0.
            if (null != cell)
            {
                board.UpdateComboInfoAndTotalValidCellsCount(attackerId == board.FightContext.UserId,
                    cell.CellData.Id);
            }
        }
    }
}
