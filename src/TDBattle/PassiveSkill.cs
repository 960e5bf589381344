/*
 * Builds a unit's passive skill from its SkillDefine. The constructor reads the PassiveSkillCfg
 * and creates one action object per configured skill action, choosing the class from the action
 * type. PassiveSkillAction is the base that those actions share; it holds the owning skill and the
 * action's configuration.
 */
using System.Collections.Generic;
using table;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using TDBattle;
using UnityEngine.UI;

namespace TDBattle
{
    public class PassiveSkill
    {
        public Unit unit;
        Battle battle;
        SkillDefine skillDef;
        PassiveSkillCfg passiveSkillCfg;
        List<PassiveSkillAction> actions = new List<PassiveSkillAction>();
        public PassiveSkill(Unit unit, SkillDefine skillDef)
        {
            this.unit = unit;
            battle = unit.battle;
            this.skillDef = skillDef;
            passiveSkillCfg = skillDef.PassiveSkillCfg;
            foreach (var actionCfg in passiveSkillCfg.skillActions)
            {
                PassiveSkillAction action = null;
                // Only Focus and Rainbow create an object. Any other type leaves action null, and
                // the null is still added, so list positions match config positions.
                switch (actionCfg.actionType)
                {
                    case SkillActionType.Focus:
                        action = new FocusPassiveAction(this, actionCfg);
                        break;
                    case SkillActionType.Rainbow:
                        action = new RainbowPassiveAction(this, actionCfg);
                        break;
                }
                actions.Add(action);
            }
        }
    }

    public class PassiveSkillAction
    {
        public PassiveSkill passiveSkill;
        public SkillActionCfg skillActionCfg;
        public PassiveSkillAction(PassiveSkill passiveSkill,SkillActionCfg skillActionCfg)
        {
            this.passiveSkill = passiveSkill;
            this.skillActionCfg = skillActionCfg;
        }
    }    
}
