/*
 * An active skill that raises OnNormalAttackStart each time it starts, after the base start logic
 * has run, so listeners can react to a unit's ordinary attack.
 */
using table;
using UnityEngine;
using System;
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
    public class NormalAttack : ActiveSkill
    {
        public event Action OnNormalAttackStart;

        public NormalAttack(Unit unit, SkillDefine skillDef) : base(unit, skillDef)
        {
        }
        public override void StartSkill()
        {
            base.StartSkill();
            if (this.OnNormalAttackStart != null)
                this.OnNormalAttackStart();
        }
    }   
}
