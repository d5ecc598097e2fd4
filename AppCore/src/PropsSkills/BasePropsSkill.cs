/*
 * Base for pooled prop-skill entities. Create builds an instance from a define name through
 * DefineManager. The pooled init stores the skill status and fight controller, then calls the
 * DoInit hook. Subclasses supply the fire event, and LineGrid lazily resolves the skill user's
 * grid through the user's context and union, caching it until destroy.
 */
using AppCore.Controllers;
using Common;
using Models;
using System;
using System.Collections.Generic;

namespace AppCore.PropsSkills
{
    [Entity, Poolable]
    public abstract class BasePropsSkill : Entity<BasePropsSkill, PropsSkillDefine>
    {
        private Models.Interface.ILineGrid _lineGrid;
        public abstract event Action<BasePropsSkill, int, int, List<long>> OnFireEvent;
        public PropsSkillStatus SkillData { get; private set; }
        public IFightController FightController { get; private set; }
        /// <summary>
        /// Returns null without caching when the user has no context or the union has no grid, so a
        /// later read tries again.
        /// </summary>
        protected Models.Interface.ILineGrid LineGrid
        {
            get
            {
                if (_lineGrid == null)
                {
                    if (!FightController.Contexts.TryGetValue(SkillData.UserId, out var context))
                    {
                        return null;
                    }
                    if (!FightController.LineGrids.TryGetValue(context.Union, out var lineGrid))
                    {
                        return null;
                    }
                    _lineGrid = lineGrid;
                }
                return _lineGrid;
            }
        }

        public static BasePropsSkill Create(string defineName, long id, PropsSkillStatus skillStatus, IFightController fightController)
        {
            return DefineManager.Instance.CreateEntity<BasePropsSkill, PropsSkillDefine, long, PropsSkillStatus, IFightController>(defineName, id, skillStatus, fightController);
        }

        [PoolableInit]
        public void DoInit(PropsSkillDefine define, long id, PropsSkillStatus skillStatus, IFightController fightController)
        {
            base.DoInit(define, id);
            SkillData = skillStatus;
            FightController = fightController;
            // Runs after SkillData and FightController are set, so overrides can use them.
            DoInit();
        }

        public override void DoDestroy()
        {
            // Dropped so that a pooled instance reused for another user resolves its grid afresh.
            _lineGrid = null;
            base.DoDestroy();
        }
        protected virtual void DoInit()
        {

        }

    }
}
