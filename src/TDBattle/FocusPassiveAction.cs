using UnityEngine;
using TDBattle;

namespace TDBattle
{
    /// <summary>
    /// Stacks a buff while the unit keeps striking the same first target; switching targets removes
    /// it.
    /// </summary>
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
            var tmp = unit.normalAttack.targets;
            // With no target, the remembered target is kept, so the streak survives an attack that
            // found nothing.
            if (tmp.Count == 0)
            {
                return;
            }
            var t = tmp[0];
            // The first attack on a new target only records it; the buff is added from the second
            // attack on.
            if (target == t)
            {
                unit.buffMgr.AddBuff(unit, buffArgs);
            }
            else
            {
                unit.buffMgr.RemoveBuff(buffId);
            }
            target = t;
        }
    }
}
