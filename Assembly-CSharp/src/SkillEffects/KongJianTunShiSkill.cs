/*
 * When the local player is the target, places pooled hit effects at unit scale at the grid
 * positions of both cells in every start/end pair of the skill. It then updates the board's combo
 * info and valid-cell count once with the id of the last end cell that has a UI item.
 */
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using Models;
using System.Collections.Generic;
using UnityEngine;

namespace SkillEffects
{
    public class KongJianTunShiSkill : BaseSkillEffect
    {
        public KongJianTunShiSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }


        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            // The cast requires the fired skill to be the AppCore.PropsSkills type of the same
            // name; otherwise it throws InvalidCastException.
            var skillData = (AppCore.PropsSkills.KongJianTunShiSkill)skill;
            DoEffect(attackerId, skillData, View.MyCheckerboard);
        }

        private void DoEffect(int attackerId, AppCore.PropsSkills.KongJianTunShiSkill skill, CellCheckerboard board)
        {
            long lastCellId = 0;
            foreach (LineCellPair pair in skill.CellPairs)
            {
                //对于A点开始的清除效果特效
                var startEffectGo = GameObjectPool.Allocate(skill.Define.HitEffect);
                startEffectGo.transform.SetParent(View.Transform);
                // Unit scale, unlike the per-cell scaling in JingQueDaJiSkill; positions come from
                // the cell controller directly rather than from a cell item.
                startEffectGo.transform.localScale = Vector3.one;
                startEffectGo.transform.position = board.CellCtrller.GetCellPosition(pair.StartCell.LinePoint);

                //对于B点开始的清除效果特效
                var endEffectGo = GameObjectPool.Allocate(skill.Define.HitEffect);
                endEffectGo.transform.SetParent(View.Transform);
                endEffectGo.transform.localScale = Vector3.one;
                endEffectGo.transform.position = board.CellCtrller.GetCellPosition(pair.EndCell.LinePoint);

                var cell = board.CellCtrller.GetCellItemUI(pair.EndCell.LinePoint);
                // An end cell without a UI item keeps the earlier id. If pair ends resolve to ids
                // 5 and then null, 5 is passed; if none resolve, 0 is passed.
                if (null != cell)
                {
                    lastCellId = cell.CellData.Id;
                }
            }

            board.UpdateComboInfoAndTotalValidCellsCount(attackerId == board.FightContext.UserId, lastCellId);
        }
    }
}
