/*
 * An enemy that walks one MapPath, with its stats scaled by the current level's configuration. The
 * constructor takes its route and corner list, loads its definition and model, derives life and
 * gold as BigInteger values, and adds its skills. ChangeLife applies a change in life, shows
 * floating damage numbers, refreshes the blood bar, and despawns the monster at zero or below.
 * ResetSpd recomputes speed from the buffs and notifies listeners.
 */
using System.Collections.Generic;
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
using System.Globalization;
using BigInteger = System.Numerics.BigInteger;

namespace TDBattle
{
    public class Monster : Unit, ILife
    {
        public event Action OnSpeedChanged;
        public MonsterDefine monsterDef;
        public MapPath path;
        public List<Vector2> wayPoint;
        public float spd;
        public BigInteger gold;
        public int stun;
        public List<float> spdBuffs = new List<float>();
        public BloodBar bloodBar;
        public BigInteger life;
        public BigInteger maxLife;
 
        public float moveDist;
        public BigInteger Life { get => life; set => life = value; }
        public BigInteger MaxLife { get => maxLife; set => maxLife = value; }
        /// <summary>
        /// When a model is defined, the center is raised above the ground position by the model's
        /// Center height.
        /// </summary>
        public override Vector3 CenterPos {
            get
            {
                if (modelDef != null)
                    return new Vector3(0, modelDef.Center, 0) + Pos;
                return Pos;
            }       
        }
        public Monster(Battle battle,int monsterId, MapPath path) : base(battle)
        {
            this.path = path;
            this.wayPoint = path.way.Way1;
            monsterDef = Config.Instance.GetMonsterById(monsterId);
            if (!string.IsNullOrEmpty(monsterDef.Model))
            {
                modelDef = Config.Instance.GetModelByModel(monsterDef.Model);
            }
            // A single AdditionHp entry applies to every wave. Otherwise the entry for the current
            // wave is used, since curWave counts from 1.
            var hpAdd = battle.map.levelWorldDef.AdditionHp.Count == 1 ? battle.map.levelWorldDef.AdditionHp[0] : battle.map.levelWorldDef.AdditionHp[battle.spawnMgr.curWave - 1];
            // The multiplier is a string parsed into a BigInteger, so it can exceed float range.
            // Base HP times 1000 is multiplied by it and then divided by 1000: HP 3 with a
            // multiplier of "40" gives 3000 × 40 / 1000 = 120.
            MaxLife = Life = new BigInteger(monsterDef.HP * 1000) * BigInteger.Parse(hpAdd, NumberStyles.Any) / 1000;
            spd = monsterDef.MoveSpeed;
            // Gold uses the same scale-by-1000 method with the level's Gold multiplier string.
            gold = new BigInteger(monsterDef.Gold * 1000) * BigInteger.Parse(battle.map.levelWorldDef.Gold, NumberStyles.Any) / 1000;
            foreach (int skillId in monsterDef.Skill)
            {
                AddSkill(skillId);
            }
        }

        public void ChangeLife(BigInteger changeLife, bool isCrit = false)
        {
            // Floating numbers appear only for damage and only when power save is off. They spawn
            // at height 10 over the monster, showing the negated, positive amount.
            if (!battle.battleInfo.powerSave && changeLife < 0)
            {
                var bloodpos = this.Pos;
                bloodpos.y = 10;
                GameObject bloodNumGo = EzPool.TrySpawn("bloodnum", this.battle.poolRoot, bloodpos);
                if (bloodNumGo != null)
                {
                    BloodNum bloodNum = bloodNumGo.GetComponent<BloodNum>();
                    bloodNum.SetNum(isCrit, BattleAgent.luaToBigIntStr((-changeLife).ToString()));
                }
            }
            this.Life += changeLife;
            bloodBar.UpdateBlood(Life, MaxLife);
            // Uses <= because damage can push life below zero.
            if (Life <= 0)
            {
                battle.actions.DespawnMonster(this, true);
            }
        }

        /// <summary>
        /// Buffs compound from the base speed: a base of 2 with rates 0.5 and -0.2 gives 2 × 1.5 ×
        /// 0.8 = 2.4.
        /// </summary>
        public void ResetSpd()
        {
            spd = monsterDef.MoveSpeed;
            foreach (float spdRate in spdBuffs)
            {
                spd *= (1+spdRate);
            }
            if (OnSpeedChanged != null)
                OnSpeedChanged();
        }
    }
}
