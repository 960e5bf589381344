/*
 * Holds skill configuration. Every spell carries its own Blackboard, and ActiveSkillCfg adds
 * animation timing, trigger rules, targeting and actions, laid out for the Odin Inspector.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace TDBattle
{
    public class SpellCfg
    {
        public Blackboard blackboard = new Blackboard();
    }
    
    [Serializable]
    public class ActiveSkillCfg : SpellCfg
    {
        [HorizontalGroup("Base"),VerticalGroup("Base/Left")]
        public string anim;
        [VerticalGroup("Base/Right")]
        public float skillTime;
        /// <summary>
        /// SkillState fires the action once its accumulated time reaches skillActionTime and ends
        /// the skill at skillTime; isCombo doubles the time speed and repeats the cycle.
        /// </summary>
        [VerticalGroup("Base/Left")]
        public float skillActionTime;
        [VerticalGroup("Base/Right")]
        public bool isCombo;
        [VerticalGroup("Base/Left")]
        public int bulletId;
        [VerticalGroup("Base/Right")]
        public bool isNormalAttack;

        [HorizontalGroup("TriggerType"),VerticalGroup("TriggerType/Left"),PropertyTooltip("技能触发方式")]
        public SkillTriggleType skillTriggleType;

        [VerticalGroup("TriggerType/Right"),ShowIf("@skillTriggleType == SkillTriggleType.Cd || skillTriggleType == SkillTriggleType.Random")]
        public Variable cd;
        [VerticalGroup("TriggerType/Right"),ShowIf("skillTriggleType",SkillTriggleType.Random)]
        public Variable randomRate;
        [VerticalGroup("TriggerType/Right"),ShowIf("skillTriggleType",SkillTriggleType.AttackCount)]
        public Variable attackCount;

        /// <summary>
        /// Editor validation: targetFinder may not use SkillTargets, and a normal attack may not
        /// use NormalAttackTargets.
        /// </summary>
        [ValidateInput("@targetFinder.findTargetType != FindTargetType.SkillTargets && !(isNormalAttack && targetFinder.findTargetType == FindTargetType.NormalAttackTargets)")]
        public TargetFinder targetFinder = new TargetFinder();
        public List<SkillActionCfg> skillActions = new List<SkillActionCfg>();
    }
}
