/*
 * When the local player is the target, casts the fired skill to its data type and places pooled
 * hit effects at both cells of every start/end pair. Each effect is scaled by the cell's UI scale
 * times the skill's hit-effect X/Y scale. After the loop it updates the board's combo info and
 * valid-cell count once. That call gets whether the attacker is the board's own user, and the id
 * of the last pair's end cell.
 */
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using Models;
using System.Collections.Generic;
using UnityEngine;

namespace SkillEffects
{
    public class JingQueDaJiSkill : BaseSkillEffect
    {
        public JingQueDaJiSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }


        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            // The cast requires the fired skill to be the AppCore.PropsSkills type of the same
            // name; any other type throws InvalidCastException.
            var skillData = (AppCore.PropsSkills.JingQueDaJiSkill)skill;
            DoEffect(attackerId, skillData, View.MyCheckerboard);
        }

        private void DoEffect(int attackerId, AppCore.PropsSkills.JingQueDaJiSkill skill, CellCheckerboard board)
        {
            var initialScale = new Vector3(PropsSkill.Define.HitEffectScaleX, PropsSkill.Define.HitEffectScaleY, 1);
            // This stays 0 when CellPairs is empty, and 0 is then passed to the board update.
            long lastCellId = 0;
            foreach (LineCellPair pair in skill.CellPairs)
            {
                CellItem start = board.CellCtrller.GetCellItemUI(pair.StartCell.LinePoint);
                var startEffectGo = GameObjectPool.Allocate(skill.Define.HitEffect);
                startEffectGo.transform.SetParent(View.Transform);
                startEffectGo.transform.localScale = start.UIScale * initialScale;
                startEffectGo.transform.position = start.transform.position;

                CellItem end = board.CellCtrller.GetCellItemUI(pair.EndCell.LinePoint);

                var endEffectGo = GameObjectPool.Allocate(skill.Define.HitEffect);
                endEffectGo.transform.SetParent(View.Transform);
                endEffectGo.transform.localScale = end.UIScale * initialScale;
                endEffectGo.transform.position = end.transform.position;

                // Overwritten on each pass, so only the final pair's end cell id reaches the board
                // update.
                lastCellId = end.CellData.Id;
            }

            // The flag is true only when the attacker is the board's own user, for example when it
            // hit itself.
            board.UpdateComboInfoAndTotalValidCellsCount(attackerId == board.FightContext.UserId, lastCellId);
        }
    }
}
