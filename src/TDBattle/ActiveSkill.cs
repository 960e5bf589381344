/*
 * Runs one configured active skill for a unit and the actions it sets off. ActiveSkill decides
 * when the skill may fire (cooldown, normal attack count or a random roll after the cooldown) and
 * which units it targets. StartAction raises OnActionStart and then creates one bullet per target.
 * Each ActiveSkillAction built from the config subscribes in its constructor either to that start
 * event or to bullet hits, and then deals damage or adds buffs. The caller is expected to call
 * Update each frame, IsValid to check readiness and fill targets, StartSkill to reset the
 * counters, and then StartAction.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;

namespace TDBattle
{
    public class ActiveSkill
    {
        public ActiveSkillCfg activeSkillCfg;
        table.SkillDefine skillDef;

        public Battle battle;

        public Unit unit;

        /// <summary>
        /// Seconds left before the skill may fire again. It starts at 0, so a Cd skill is ready at
        /// once, and Update lets it go below zero.
        /// </summary>
        float cd = 0f;

        /// <summary>
        /// Normal attacks started since the last StartSkill. It only rises when the trigger type is
        /// AttackCount, since only then is the handler subscribed.
        /// </summary>
        int normalAttackCount = 0;

        int skillRandomRate = 0;

        //前置技能的action,被动技效果
        public event Action OnActionStart;

        /// <summary>
        /// Current targets, kept between calls; for NormalAttackTargets this field holds the normal
        /// attack's own list object.
        /// </summary>
        public List<Unit> targets = new List<Unit>();

        List<ActiveSkillAction> actions = new List<ActiveSkillAction>();

        public ActiveSkill(Unit unit, table.SkillDefine skillDefine)
        {
            this.unit = unit;
            battle = unit.battle;
            skillDef = skillDefine;

            activeSkillCfg = skillDefine.ActiveSkillCfg;

            foreach (var skillActionCfg in activeSkillCfg.skillActions)
            {
                var action = new ActiveSkillAction(this, skillActionCfg);
                actions.Add(action);
            }

            if (activeSkillCfg.skillTriggleType == SkillTriggleType.AttackCount)
            {
                this.unit.normalAttack.OnNormalAttackStart += OnNormalAttackStart;
            }
        }

        //尝试触发技能
        bool TryTriggerSkill()
        {
            // The cooldown is reset whether or not the roll succeeds, so a failed roll waits a
            // full cooldown before the next one. Example: randomRate 30 succeeds when Range gives
            // 0..29 out of 0..99, a 30% chance.
            cd = activeSkillCfg.cd.GetFloatValue();
            return ((UnityEngine.Random.Range(0, 100) < activeSkillCfg.randomRate.GetIntValue()));
        }

        //状态有效并且目标有效则释放技能
        public bool IsValid()
        {
            // State is checked before targets, so a Random skill rolls and resets cd even when no
            // target is then found.
            if (!IsStateValid())
            {
                return false;
            }

            return IsTargetValid();
        }

        public bool IsTargetValid()
        {
            if (activeSkillCfg.targetFinder.findTargetType == FindTargetType.Self)
            {
                // The unit is added only when the list is empty, so repeated calls don't duplicate
                // it.
                if (targets.Count == 0)
                {
                    targets.Add(unit);
                }

                return true;
            }

            //普攻目标有效，则释放技能且目标为普攻的目标
            if (activeSkillCfg.targetFinder.findTargetType == FindTargetType.NormalAttackTargets)
            {
                if (unit.normalAttack.IsTargetValid())
                {
                    targets = unit.normalAttack.targets;
                    return true;
                }

                return false;
            }

            // Any other find type is logged and then handled the same way as Find.
            if (activeSkillCfg.targetFinder.findTargetType != FindTargetType.Find)
            {
                BattleLog.LogError(activeSkillCfg.targetFinder.findTargetType);
            }

            //历史存储目标是否有效，无效则查找一次
            if (!CheckTarget(ref targets, activeSkillCfg.targetFinder))
            {
                targets = FindTarget(activeSkillCfg.targetFinder, battle.monsters);
            }

            return targets.Count > 0;
        }

        /// <summary>
        /// Keeps stored targets only if enough of them are still alive and in range. Example with
        /// count 3: four stored, one dead leaves three; if one of those is out of range, FindTarget
        /// returns two, the check fails, and the caller searches battle.monsters again.
        /// </summary>
        bool CheckTarget(ref List<Unit> targets, TargetFinder targetFinder)
        {
            // Removes dead units in place from the caller's list, which then takes the trimmed one.
            targets.RemoveAll((u) => u.IsDead);

            // The RemoveAll above works in place on the list passed in, before the field is
            // reassigned below.
            int count = targetFinder.findArgs.count.GetIntValue();
            //移除死亡目标之后，最大目标数量有变化，需要重新查找
            if (targets.Count < count)
            {
                return false;
            }

            //修剪掉数量超出的
            targets = FindTarget(targetFinder, targets);
            Util.TrimExcess(targets, count);

            return targets.Count >= count;
        }

        /// <summary>
        /// Scans the list in order and returns up to count living units strictly within range of
        /// the center. The center is the unit itself (Self), the first entry of targetList
        /// (SkillTarget) or the origin. When the caster is a tower, monsters whose Flag shares no
        /// bit with the tower's TargetFlag are skipped. Example: range 5 compares squared distance
        /// against 25, so a unit exactly 5 away is left out.
        /// </summary>
        public List<Unit> FindTarget(TargetFinder targetFinder, List<Unit> targetList)
        {
            Vector2 center = Vector2.zero;
            if (targetFinder.findArgs.findCenter == FindCenter.Self)
            {
                center = (unit.Pos).ToVector2();
            }
            else if (targetFinder.findArgs.findCenter == FindCenter.SkillTarget)
            {
                // SkillTarget needs a non-empty targetList.
                center = (targetList[0].Pos).ToVector2();
            }

            float range = targetFinder.findArgs.range.GetFloatValue();
            List<Unit> inRangeList = new List<Unit>();
            int count = targetFinder.findArgs.count.GetIntValue();
            for (int i = 0; i < targetList.Count; i++)
            {
                Unit target = targetList[i];
                if (target.IsDead) continue;

                if (this.unit is Tower && target is Monster)
                {
                    var targetFlag = ((Tower) this.unit).towerDef.TargetFlag;
                    var monsterFlag = ((Monster) target).monsterDef.Flag;
                    if ((targetFlag & monsterFlag) == 0)
                    {
                        continue;
                    }
                }

                if (Vector2.SqrMagnitude(center - (targetList[i].Pos).ToVector2()) < range * range)
                {
                    inRangeList.Add(targetList[i]);
                    // The count check only runs after an add, so a count of 0 or below never
                    // matches and every unit in range is returned.
                    if (inRangeList.Count == count)
                    {
                        return inRangeList;
                    }
                }
            }

            return inRangeList;
        }

        bool IsStateValid()
        {
            switch (activeSkillCfg.skillTriggleType)
            {
                case SkillTriggleType.Cd:
                    return cd <= 0;
                case SkillTriggleType.AttackCount:
                    return normalAttackCount >= activeSkillCfg.attackCount.GetIntValue();
                case SkillTriggleType.Random:
                    // The && means the random roll only happens once the cooldown has expired.
                    return cd <= 0 && TryTriggerSkill();
                default:
                    return false;
            }
        }

        public void Update()
        {
            cd -= BattleDefine.FrameLen;
        }

        /// <summary>
        /// Resets the cooldown and attack count, then plays the skill's sound if one is set.
        /// </summary>
        public virtual void StartSkill()
        {
            //pre skill
            cd = activeSkillCfg.cd.GetFloatValue();
            normalAttackCount = 0;

            if (!string.IsNullOrEmpty(skillDef.Sfx))
            {
                EzPool.TryPlaySound(skillDef.Sfx, battle.poolRoot);
            }
        }

        /// <summary>
        /// Start-time actions run first through the event, then one bullet goes to each current
        /// target when bulletId is non-zero; hits return through DispatchBulletHit.
        /// </summary>
        public virtual void StartAction()
        {
            if (OnActionStart != null)
            {
                OnActionStart();
            }

            if (activeSkillCfg.bulletId != 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    battle.bulletMgr.CreateBullet(this.unit, targets[i], this, activeSkillCfg.bulletId);
                }
            }
        }

        #region Bullet

        public event Action<Bullet, List<Unit>, int> OnBulletHit;

        public void DispatchBulletHit(Bullet bullet, List<Unit> targets, int bulletJumpCount = 0)
        {
            if (OnBulletHit != null)
            {
                OnBulletHit(bullet, targets, bulletJumpCount);
            }
        }

        #endregion

        #region Trigger

        void OnNormalAttackStart()
        {
            normalAttackCount++;
        }

        #endregion
    }

    public class ActiveSkillAction
    {
        SkillActionCfg skillActionCfg;
        ActiveSkill activeSkill;

        Battle battle;

        //连锁闪电用到
        int bulletJumpCount;

        public ActiveSkillAction(ActiveSkill activeSkill, SkillActionCfg skillActionCfg)
        {
            this.activeSkill = activeSkill;
            this.skillActionCfg = skillActionCfg;
            this.battle = activeSkill.battle;

            // Trigger times other than these two subscribe to nothing, so such an action never
            // runs from here.
            switch (skillActionCfg.skillTriggerTime)
            {
                case SkillTriggerTime.Start:
                    activeSkill.OnActionStart += DoAction;
                    break;
                case SkillTriggerTime.OnBulletHit:
                    activeSkill.OnBulletHit += OnBulletHit;
                    break;
            }
        }

        /// <summary>
        /// Same range search as ActiveSkill.FindTarget, but centered on firstSkillTarget for
        /// SkillTarget, and with no tower flag filter.
        /// </summary>
        public List<Unit> FindTarget(TargetFinder targetFinder, Unit firstSkillTarget, List<Unit> targetList)
        {
            Vector2 center = Vector2.zero;
            if (targetFinder.findArgs.findCenter == FindCenter.Self)
            {
                center = (activeSkill.unit.Pos).ToVector2();
            }
            else if (targetFinder.findArgs.findCenter == FindCenter.SkillTarget)
            {
                center = (firstSkillTarget.Pos).ToVector2();
            }

            float range = targetFinder.findArgs.range.GetFloatValue();
            List<Unit> inRangeList = new List<Unit>();
            int count = targetFinder.findArgs.count.GetIntValue();
            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i].IsDead) continue;
                if (Vector2.SqrMagnitude(center - (targetList[i].Pos).ToVector2()) < range * range)
                {
                    inRangeList.Add(targetList[i]);
                    if (inRangeList.Count == count)
                    {
                        return inRangeList;
                    }
                }
            }

            return inRangeList;
        }

        void DoAction(List<Unit> targets)
        {
            if (skillActionCfg.targetFinder.findTargetType == FindTargetType.Find)
            {
                // Centers on the first of the given targets: the skill's own for a Start action,
                // the unit hit for a bullet hit. The search does not check tower target flags.
                targets = FindTarget(skillActionCfg.targetFinder, targets[0], battle.monsters);
            }


            foreach (var target in targets)
            {
                if (target.IsDead) continue;

                switch (skillActionCfg.actionType)
                {
                    case SkillActionType.Damage:
                        // The plain Damage type goes through DamageWithRate at rate 1, so it can
                        // still crit.
                        DamageWithRate(target as Monster, 1);
                        break;
                    case SkillActionType.DamageWithRate:
                        DamageWithRate(target as Monster, skillActionCfg.damageWithRateArgs.rate.GetFloatValue());
                        break;
                    case SkillActionType.DamageChain:
                        // The damage falls off with each jump. Example: rate 0.8 gives full damage
                        // at jump 0 and 0.64 of it at jump 2.
                        DamageWithRate(target as Monster,
                            Mathf.Pow(skillActionCfg.damageChainArgs.rate.GetFloatValue(), bulletJumpCount));
                        break;
                    case SkillActionType.AddBuff:
                        AddBuff(target, skillActionCfg.buffArgs);
                        break;
                }
            }
        }

        /// <summary>
        /// Handler for OnActionStart; it acts on the skill's targets as they stand at that moment.
        /// </summary>
        void DoAction()
        {
            DoAction(activeSkill.targets);
        }

        void OnBulletHit(Bullet bullet, List<Unit> targetList, int bulletJumpCount)
        {
            // The jump count is stored before DoAction so that DamageChain reads the value for
            // this hit.
            this.bulletJumpCount = bulletJumpCount;
            DoAction(targetList);
        }

        #region detail action

        void Damage(Monster target)
        {
            if (target.IsDead)
            {
                return;
            }

            var tower = activeSkill.unit as Tower;
            target.ChangeLife(tower.AttackPower, false);
        }

        /// <summary>
        /// Expects the skill's unit to be a Tower. A crit happens when a roll in 0..1 falls below
        /// towerDef.Crit. The multiplier is the common CritValue plus the rune bonus for this tower
        /// kind, or 1 without a crit. Example: AttackPower 200, rate 1.5, crit 2 gives
        /// 200*1500*2000/1000/1000 = 600.
        /// </summary>
        void DamageWithRate(Monster target, float rate)
        {
            if (target.IsDead)
            {
                return;
            }

            var tower = activeSkill.unit as Tower;
            var isCrit = UnityEngine.Random.Range(0f, 1f) < tower.towerDef.Crit;
            float critValue = 1;
            if (isCrit)
            {
                float critAdditionalValue = 0;
                // A tower kind with no rune entry leaves the bonus at 0.
                battle.battleProperty.runeAdditionalTowerCritDamge.TryGetValue(tower.towerKind,
                    out critAdditionalValue);
                critValue = table.Config.Instance.Common[0].CritValue + critAdditionalValue;
            }

            // Rate and crit are scaled by 1000 and truncated to BigInteger, so any precision below
            // a thousandth is lost.
            var damage = tower.AttackPower * new BigInteger(rate * 1000) * new BigInteger(critValue * 1000) / 1000 / 1000;
            // The damage is passed as a negative life change.
            target.ChangeLife(-damage, isCrit);
        }

        void AddBuff(Unit target, BuffArgs buffArgs)
        {
            // The caster is passed along as the buff's source.
            target.buffMgr.AddBuff(activeSkill.unit, buffArgs);
        }

        #endregion
    }
}
