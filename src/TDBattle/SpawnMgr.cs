/*
 * Spawns a wave's monsters on a private timer, cycling through the map's paths. SpawnWave counts
 * all monsters up front and schedules each troop after its delay, and SpawnGroup spaces the
 * troop's monsters by its interval. Any spawn may be swapped for a rainbow monster once the shared
 * rainbow timer has expired. Update must run every tick and is skipped while pauseSpawnMonser is
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TDBattle
{
    public class SpawnMgr
    {
        private Battle battle;
        private Map map;

        private BattleTimer spawnTimer;
        private int pathIndex;
        private List<MapPath> paths;
        public int leftMonsterCount;
        public bool pauseSpawnMonser;
        public int curWave;//当前Wave

        /// <summary>
        /// Becomes true once every monster scheduled for the current wave has been spawned, not
        /// killed.
        /// </summary>
        public bool IsSpawnAllMonster => leftMonsterCount == 0;

        public SpawnMgr(Battle battle)
        {
            this.battle = battle;
        }

        public void SpawnWave(int wave)
        {
            spawnTimer = new BattleTimer();
            map = battle.map;
            paths = null;
                
            // A wave outside 1 to 10 leaves the new timer empty and keeps curWave and
            // leftMonsterCount from before.
            if (wave < 1 || wave > 10)
            {
                return;
            }

            curWave = wave;
            int groupId = map.levelWorldDef.Levels[wave - 1];

            table.EnemyGroupDefine enemyGroup = table.Config.Instance.GetEnemyGroupById(groupId);

            leftMonsterCount = 0;
            for (int i = 0; i < enemyGroup.troopList.Count; i++)
            {
                // A troop holds monster id, count, start delay and interval in tenths; for
                // example, [id, 3, 2, 5] spawns three monsters 0.5 apart, starting after a delay
                // of 2.
                List<int> troop = enemyGroup.troopList[i];
                int monsterId = troop[0];
                int count = troop[1];
                int delay = troop[2];
                float interval = troop[3] / 10f;
                    
                // The total is counted before any spawn, so IsSpawnAllMonster stays false until
                // the last scheduled monster appears.
                leftMonsterCount += count;
                spawnTimer.TimeOut(delay, SpawnGroup, monsterId, count, interval);
            }
        }

        void SpawnGroup(params object[] param)
        {
            int monsterId = (int)param[0];
            int count = (int)param[1];
            float interval = (float)param[2];

            SpawnMonster(monsterId);
            for (int i = 1; i < count; i++)
            {
                // Delays are measured from the group's start: 0, interval, 2 × interval and so on.
                spawnTimer.TimeOut(i * interval, SpawnMonster, monsterId);
            }
        }

        MapPath GetMapPath()
        {
            if (paths == null)
            {
                // The path list is rebuilt each wave, but pathIndex is not reset, so the rotation
                // carries on across waves.
                paths = map.paths.Values.ToList();
            }

            MapPath mapPath = paths[pathIndex % paths.Count];
            pathIndex++;
            
            return mapPath;
        }
        
        void SpawnMonster(params object[] userData)
        {
            int monsterId = (int)userData[0];//到这里应该找到pathIndex路径
            MapPath mapPath = GetMapPath();
            Vector2 pos = new Vector2(mapPath.path[0].x, mapPath.path[0].y);
            monsterId = TrySpawnRainbow(monsterId);
            battle.actions.SpawnMonster(monsterId, pos, mapPath);

            leftMonsterCount--;
            if (leftMonsterCount == 0)
            {
                // The win check is queued on the battle timer with zero delay instead of being
                // called inline.
                battle.battleTimer.TimeOut(0, battle.CheckGameWin);
            }
        }

        public void Update()
        {
            if (pauseSpawnMonser) return;
            spawnTimer.Update();
        }

        /// <summary>
        /// 是否满足刷新条件
        /// </summary>
        private bool CheckRainbow()
        {
            Rainbow rainbow = battle.battleInfo.rainbow;
            if (!rainbow.unlocked)
            {
                return false;
            }

            int curTime = battle.battleInfo.serverTime + (int)Time.realtimeSinceStartup;
            return curTime >= rainbow.nextTime;
        }

        private int TrySpawnRainbow(int monsterId)
        {
            if (!CheckRainbow())
            {
                return monsterId;
            }

            table.MonsterDefine monsterCfg = table.Config.Instance.GetMonsterById(monsterId);
            if (!monsterCfg.Rainbow)
            {
                return monsterId;
            }
            
            int[] ids = new[] { 56, 57 };
            int offset = Random.Range(0, ids.Length); //0或者1
            
            Rainbow rainbow = battle.battleInfo.rainbow;
            int curTime = battle.battleInfo.serverTime + (int)Time.realtimeSinceStartup;
            // Blocks further rainbow spawns for 3600 seconds unless nextTime is set again, as
            // RainbowPassiveAction does when its unit dies.
            rainbow.nextTime = curTime + 3600;
            
            return ids[offset];
        }
    }
}
