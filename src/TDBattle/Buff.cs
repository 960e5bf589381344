/*
 * A buff on a unit, built from BuffArgs and a config row, whose effects are carried out by one
 * BuffAction per attribute. The constructor schedules Destroy on the battle timer when the
 * duration is positive and creates each action, which applies its effect at once. Stack changes
 * and destruction are forwarded to every action, so each one adds or removes its share in step
 * with overlayCount. Destroy only marks the buff dead; the owning list removes it later.
 */
using UnityEngine;
using table;
using System;
using System.Collections.Generic;

namespace TDBattle
{
    /// <summary>
    /// Hook holder for one buff attribute: the virtual methods invoke optional delegates, so simple
    /// attributes fill in lambdas while subclasses can override the methods.
    /// </summary>
    public class BuffAction
    {
        protected Buff buff;
        protected BuffAttr buffAttr;
        protected Unit unit;
        public Action OnCreate;
        public Action OnDestroy;
        public Action OnAddOverlay;
        public Action OnDecOverlay;

        public BuffAction(Buff buff, BuffAttr buffAttr)
        {
            this.buff = buff;
            this.unit = buff.unit;
            this.buffAttr = buffAttr;
        }

        public virtual void Create()
        {
            OnCreate?.Invoke();
        }

        public virtual void Destroy()
        {
            OnDestroy?.Invoke();
        }

        public virtual void AddOverlay()
        {
            OnAddOverlay?.Invoke();
        }

        public virtual void DecOverlay()
        {
            OnDecOverlay?.Invoke();
        }
    }

    public class Buff : IDeadable
    {
        public Unit unit;
        public Unit source;

        private Battle battle;
        private TimerNode destroyTimer;
        public bool IsDead { get; set; }
        /// <summary>
        /// Stacks held; starts at 1 because creating the actions applies one stack.
        /// </summary>
        public int overlayCount = 1;
        public BuffArgs buffArgs;
        public BuffDefine buffDef;
        private List<BuffAction> buffActions = new List<BuffAction>();

        public Buff(Unit unit, Unit source, BuffArgs buffArgs)
        {
            this.unit = unit;
            this.source = source;
            this.buffArgs = buffArgs;
            this.battle = unit.battle;
            this.overlayCount = 1;
            buffDef = Config.Instance.GetBuffById(buffArgs.id);

            var duration = buffArgs.duration.GetFloatValue();
            // A duration of zero or less schedules nothing, so the buff stays until Destroy is
            // called some other way.
            if (duration > 0)
                destroyTimer = battle.battleTimer.TimeOut(duration, Destroy);
            
            InitBuffActions();
        }

        private void InitBuffActions()
        {
            foreach (var buffAttr in buffArgs.buffAttrs)
            {
                switch (buffAttr.buffAttrType)
                {
                    case BuffAttrType.Poison:
                        var poisonBuff = new PoisonBuff(this, buffAttr);
                        poisonBuff.Create();
                        buffActions.Add(poisonBuff);
                        break;
                    case BuffAttrType.Speed:
                        var speedBuff = new SpeedBuff(this, buffAttr);
                        speedBuff.Create();
                        buffActions.Add(speedBuff);
                        break;
                    case BuffAttrType.Stun:
                        // Stun assumes the target is a Monster and AttackPower assumes a Tower;
                        // the casts throw for other unit types.
                        var monster = (Monster) unit;
                        var stunAction = new BuffAction(this, buffAttr);
                        stunAction.OnCreate = () =>
                        {
                            // A counter, so overlapping stuns only return the monster to its run
                            // animation when the last one ends.
                            monster.stun++;
                            monster.view.PlayAnim("stand");
                        };
                        stunAction.OnDestroy = () =>
                        {
                            monster.stun--;
                            if (monster.stun <= 0)
                                monster.view.PlayAnim("run");
                        };
                        stunAction.Create();
                        buffActions.Add(stunAction);
                        break;
                    case BuffAttrType.AttackPower:
                        var tower = (Tower) unit;
                        var value =  buffAttr.value.GetFloatValue();
                        var attackPowerAction = new BuffAction(this, buffAttr);
                        attackPowerAction.OnCreate = () =>
                        {
                            tower.AttackPowerRate += value;
                        };
                        attackPowerAction.OnAddOverlay = () =>
                        {
                            tower.AttackPowerRate += value;
                        };
                        attackPowerAction.OnDestroy = () =>
                        {
                            // Removes every stack at once: value 0.1 with overlayCount 3 raised
                            // the rate by 0.3, and this takes 0.3 off.
                            tower.AttackPowerRate -= overlayCount * value;
                        };
                        attackPowerAction.OnDecOverlay = () =>
                        {
                            tower.AttackPowerRate -= value;
                        };
                        attackPowerAction.Create();
                        buffActions.Add(attackPowerAction);
                        break;
                }
            }
        }

        public virtual void Destroy()
        {
            // If the buff is already dead or its unit has died, nothing is undone.
            if (unit.IsDead || IsDead)
                return;
            IsDead = true;
            foreach (var buffAciton in buffActions)
            {
                buffAciton.Destroy();
            }
        }

        public virtual void AddOverlay()
        {
            // The timer restarts even when the stack is already at its maximum.
            ResetTime();
            if (overlayCount == buffDef.MaxOverlayCount)
                return;
            overlayCount++;
            foreach (var buffAciton in buffActions)
            {
                buffAciton.AddOverlay();
            }
        }

        public virtual void DecOverlay()
        {
            ResetTime();
            // Reaching zero stacks does not destroy the buff.
            if (overlayCount == 0)
                return;
            overlayCount--;
            foreach (var buffAciton in buffActions)
            {
                buffAciton.DecOverlay();
            }
        }

        public void SetOverlay(int overlay)
        {
            // Moves one stack at a time so each step runs the actions' overlay hooks; each step
            // also restarts the timer.
            overlay = Mathf.Clamp(overlay, 0, buffDef.MaxOverlayCount);
            if (overlay > overlayCount)
            {
                var count = overlay - overlayCount;
                for (var i = 0; i < count; i++)
                {
                    AddOverlay();
                }
            }
            else
            {
                var count = overlayCount - overlay;
                for (var i = 0; i < count; i++)
                {
                    DecOverlay();
                }
            }
        }

        public virtual void ResetTime()
        {
            if (destroyTimer == null)
                return;
            var battleTimer = unit.battle.battleTimer;
            // The old node is cancelled in place and a fresh one scheduled for the full duration.
            battleTimer.RemoveTimer(destroyTimer);
            destroyTimer = battleTimer.TimeOut(buffArgs.duration.GetFloatValue(), Destroy);
        }
    }
}
