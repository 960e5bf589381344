using table;
using UnityEngine;
using System;
using unity.common;
using unity.sdk;
using com.tapsdk.antiaddiction.entities;
using util;
using static AttributeType;
using PN;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using net;
using TDBattle;
using UnityEngine.UI;
using TapSDK.Core;
using PN.table;
using Firebase.Analytics;

namespace TDBattle
{
    /// <summary>
    /// Basic attack skill. OnNormalAttackStart fires after the base StartSkill has run.
    /// </summary>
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
