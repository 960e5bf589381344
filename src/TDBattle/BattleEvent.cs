/*
 * Holds the battle's events, each raised by a matching Dispatch method. The null-conditional
 * invoke means a dispatch with no subscribers does nothing. BattleAgent forwards gold, kill and
 * game-over events to Lua and listens to PveBestEvent to unlock the rainbow timer.
 */
using System;
using System.Numerics;
using UnityEngine;

namespace TDBattle
{
    public class BattleEvent
    {
        public event Action<BigInteger> AddGoldEvent;
        public event Action<bool> GameOverEvent;
        public event Action KillEnemyEvent;
        public event Action<int> PveBestEvent;
        public event Action<bool> RainbowEvent;
        public event Action<float> MonsterThreat;

        public void DispatchAddGoldEvent(BigInteger addedGold)
        {
            AddGoldEvent?.Invoke(addedGold);
        }
        public void DispatchGameOver(bool win)
        {
            GameOverEvent?.Invoke(win);
        }
        public void DispatchKillEnemy()
        {
            KillEnemyEvent?.Invoke();
        }
        public void DispatchPveBest(int best)
        {
            PveBestEvent?.Invoke(best);
        }
        public void DispatchRainbow(bool get)
        {
            RainbowEvent?.Invoke(get);
        }
        /// <summary>
        /// dist is 1 minus the farthest path fraction any monster has reached, as computed by
        /// Battle.
        /// </summary>
        public void DispatchMonsterThreat(float dist)
        {
            MonsterThreat?.Invoke(dist);
        }
    }
}
