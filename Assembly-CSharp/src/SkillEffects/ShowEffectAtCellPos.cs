/*
 * Effect shared by TongHua and ZhangAi skills. When the local player is the target, it finds the
 * target's fight context and its union's grid, then attaches a pooled hit effect to the UI item of
 * each listed cell on the local board.
 */
using AppCore;
using AppCore.Common;
using AppCore.PropsSkills;
using Models.Interface;
using System.Collections.Generic;
using UnityEngine;

namespace SkillEffects
{
    public class ShowEffectAtCellPos : BaseSkillEffect
    {
        public ShowEffectAtCellPos(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            var initialScale = new Vector3(PropsSkill.Define.HitEffectScaleX, PropsSkill.Define.HitEffectScaleY, 1);
            // Without a context for the target, nothing is shown.
            if (!PropsSkill.FightController.Contexts.TryGetValue(targetId, out var targetContext))
            {
                return;
            }
            
            // Grids are keyed by the context's Union, not by user id; a missing grid also shows
            // nothing.
            if (!PropsSkill.FightController.LineGrids.TryGetValue(targetContext.Union, out var lineGrid))
            {
                return;
            }
            
            foreach (var linePoint in cells)
            {
                ILineCell cell = lineGrid.GetCell(linePoint);
                if (cell == null)
                {
                    continue;
                }
                ShowEffect(View.MyCheckerboard, initialScale, cell);
            }
        }

        private void ShowEffect(CellCheckerboard board, Vector3 initialScale, ILineCell cell)
        {
            var cellItem = board.CellCtrller.GetCellItemUI(cell.LinePoint);
            var effectGo = GameObjectPool.Allocate(PropsSkill.Define.HitEffect);
            // Parenting to the cell item, instead of the view, makes the effect follow that cell,
            // and a zero local position centers it on the cell.
            effectGo.transform.SetParent(cellItem.transform);
            effectGo.transform.localPosition = Vector3.zero;
            effectGo.transform.localScale = cellItem.UIScale * initialScale;
        }
    }
}
