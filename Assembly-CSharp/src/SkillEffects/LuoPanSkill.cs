/*
 * Effect for a lasting skill. When the skill implements IDurativeSkill, it subscribes to the
 * skill's repeat-fire event in Init and unsubscribes in UnInit, leaving the one-shot hooks unused.
 * On each repeat, it blinks the start and end cells and plays a connect effect along the corner
 * positions for the skill's Duration.
 */
using AppCore;
using AppCore.PropsSkills;
using UnityEngine;

namespace SkillEffects
{
    public class LuoPanSkill : BaseSkillEffect
    {
        public LuoPanSkill(BasePropsSkill skill, PropsSkillType skillType)
            : base(skill, skillType)
        {
        }

        protected override void DoInit()
        {
            base.DoInit();
            if (PropsSkill is IDurativeSkill durativeSkill)
            {
                // Subscribing here is fine although View is not yet set, because the handler runs
                // only on later repeats.
                durativeSkill.OnFireRepeatEvent += DoFire;
            }
        }


        protected override void DoUnInit()
        {
            if (PropsSkill is IDurativeSkill durativeSkill)
            {
                durativeSkill.OnFireRepeatEvent -= DoFire;
            }

            base.DoUnInit();
        }
        
        /// <summary>
        /// A private one-argument overload, separate from the four-argument DoFire hook, which
        /// stays empty here.
        /// </summary>
        private void DoFire(BasePropsSkill skill)
        {
            var skillData = (AppCore.PropsSkills.LuoPanSkill)skill;
            DoEffect(skillData, View.MyCheckerboard);
        }

        private void DoEffect(AppCore.PropsSkills.LuoPanSkill skill, CellCheckerboard board)
        {
            // With no corners nothing is shown at all, not even the two blinks.
            if (skill.Corners.Count <= 0)
            {
                return;
            }

            board.CellCtrller.BlinkCell(skill.StartPoint);
            board.CellCtrller.BlinkCell(skill.EndPoint);

            Vector3[] pathPositions = board.CellCtrller.GetCornersPosition(skill.Corners);

            board.PlayerConnectEffect(pathPositions, true, PropsSkill.Define.Duration);
        }
    }
}
