/*
 * When the base class reports an attack on the local player, places a pooled hit effect over each
 * hit cell on that player's checkerboard. Cell ids that the grid cannot resolve are skipped.
 */
using AppCore.Common;
using AppCore.PropsSkills;
using Common;
using System.Collections.Generic;
using UnityEngine;

namespace SkillEffects
{
    public class ShiZiPaoSkill : BaseSkillEffect
    {
        public ShiZiPaoSkill(BasePropsSkill skill, PropsSkillType skillType) : base(skill, skillType)
        {
        }

        protected override void DoOnAttackMe(BasePropsSkill skill, int attackerId, int targetId, List<long> cells)
        {
            // Scale comes from this effect's own skill definition, while the prefab comes from the
            // skill passed in; z stays 1.
            Vector3 scale = new Vector3(PropsSkill.Define.HitEffectScaleX, PropsSkill.Define.HitEffectScaleY, 1f);
            var checkerboard = View.MyCheckerboard;
            foreach (var id in cells)
            {
                var cell = checkerboard.LineGrid.GetCell(id);
                if (cell != null)
                {
                    var item = checkerboard.CellCtrller.GetCellItemUI(cell.LinePoint);
                    var go = GameObjectPool.Allocate(skill.Define.HitEffect);
                    go.transform.SetParent(View.Transform);
                    // Multiplying by the cell item's UI scale sizes the effect to the cell as
                    // drawn.
                    go.transform.localScale = item.UIScale * scale;
                    go.transform.position = item.transform.position;
                }
            }
        }
    }
}
