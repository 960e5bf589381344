/*
 * Poison damage every 0.5 seconds of battle time, as long as both the unit and the buff are alive.
 * Attack power is read once, from the source at creation. Each tick schedules the next tick before
 * dealing damage.
 */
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
using BigInteger = System.Numerics.BigInteger;

namespace TDBattle
{
    public class PoisonBuff : BuffAction
    {
        BigInteger damageValue;
        public PoisonBuff(Buff buff, BuffAttr buffAttr) : base(buff,buffAttr)
        {
            this.damageValue = (buff.source as IAttackable).AttackPower;
            this.unit.battle.battleTimer.TimeOut(0.5f, Poison);
        }


        public void Poison()
        {
            if (unit.IsDead || buff.IsDead)
                return;
            // Damage is power × stacks × the rate with two decimals kept: power 200, 3 stacks and
            // rate 0.25 give 200 × 3 × 25 / 100 = 150.
            this.unit.battle.battleTimer.TimeOut(0.5f, Poison);
            (unit as ILife).ChangeLife(-damageValue*buff.overlayCount * new BigInteger(buffAttr.value.GetFloatValue() * 100) / 100);
        }
    }
}
