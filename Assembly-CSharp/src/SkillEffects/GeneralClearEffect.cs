/*
 * Clearing effect shared by several skill types. When the local player is the target, it places
 * one pooled hit effect over each listed cell on the local board.
 */
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using Models.Interface;
using System.Collections.Generic;
using UnityEngine;

namespace SkillEffects
{
    public class GeneralClearEffect : BaseSkillEffect
    {
        public GeneralClearEffect(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            var initialScale = new Vector3(PropsSkill.Define.HitEffectScaleX, PropsSkill.Define.HitEffectScaleY, 1);
            var board = View.MyCheckerboard;
            foreach (var linePoint in cells)
            {
                ILineCell cell = board.LineGrid.GetCell(linePoint);
                // Cell ids that are not in the local grid are skipped, and no effect is placed for
                // them.
                if (cell == null) continue;
                CellItem cellItem = board.CellCtrller.GetCellItemUI(cell.LinePoint);

                var effectGo = GameObjectPool.Allocate(skill.Define.HitEffect);
                effectGo.transform.SetParent(View.Transform);
                // The cell's scalar UI scale multiplies the skill's X/Y scale. A UIScale of 0.8
                // with X 1.5 and Y 2 gives (1.2, 1.6, 0.8).
                effectGo.transform.localScale = cellItem.UIScale * initialScale;
                effectGo.transform.position = cellItem.transform.position;
            }
        }
    }
}
