/*
 * Holds a passive skill's configuration: the inherited blackboard plus the list of actions it
 * runs.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;

namespace TDBattle
{
    [Serializable]
    public class PassiveSkillCfg : SpellCfg
    {
        public List<SkillActionCfg> skillActions = new List<SkillActionCfg>();
    }
}
