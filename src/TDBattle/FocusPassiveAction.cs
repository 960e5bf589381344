/*
 * Grants the owning unit a buff when its normal attack starts on the same first target as the
 * previous attack, and removes that buff when the first target changes.
 */
using UnityEngine;
using TDBattle;

namespace TDBattle
{
    public class FocusPassiveAction : PassiveSkillAction
    {
        private Unit target;
        private Unit unit;

        public FocusPassiveAction(PassiveSkill passiveSkill, SkillActionCfg skillActionCfg) : base(passiveSkill, skillActionCfg)
        {
            unit = passiveSkill.unit;
            unit.normalAttack.OnNormalAttackStart += OnNormalAttackStart;
        }

        public void OnNormalAttackStart()
        {
            var buffArgs = skillActionCfg.buffArgs;
            var buffId = buffArgs.id;
            var targets = unit.normalAttack.targets;
            if (targets.Count == 0)
            {
                return;
            }
            var firstTarget = targets[0];
            // The remembered target starts null, so the first attack removes the buff and records
            // its target; each repeat on that target adds the configured buff again.
            if (target == firstTarget)
            {
                unit.buffMgr.AddBuff(unit, buffArgs);
            }
            else
            {
                unit.buffMgr.RemoveBuff(buffId);
            }
            target = firstTarget;
        }
    }
}
