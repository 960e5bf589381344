/*
 * Unity component that connects a Lua game layer to a Battle. CreateBattle reads callbacks from
 * the Lua table, builds the Battle, hands it to a BattleUpdate component, and forwards gold, kill
 * and game-over events back to Lua. Most commands from Lua only queue a BattleRecord, which Battle
 * applies at the start of its next Update; SellTower also runs that Update at once. OnGameOver
 * advances, repeats or rolls back waves and maps, and reports the new position to Lua through
 * UpdateMap.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using XLua;
using Random = UnityEngine.Random;

namespace TDBattle
{
    public class BattleAgent : MonoBehaviour
    {
        BattleUpdate battleUpdate;

        Battle battle;
        Action<string> luaAddGold;
        Action<int, int> luaUpdateMap;
        /// <summary>
        /// Static, so it is shared by every instance and cleared by whichever one is destroyed.
        /// </summary>
        public static Func<string, string> luaToBigIntStr;

        [CSharpCallLua]
        Action luaKillEnemy;

        LuaTable battleInterface;
        /// <summary>
        /// Set after a loss beyond the first wave. While it is set, a won wave is replayed instead
        /// of advancing, until Challenge clears it.
        /// </summary>
        bool loopWaveMode = false;
        public BattleEvent battleEvent;
        public void CreateBattle(LuaTable battleInterface, BattleInfo battleInfo)
        {
            this.battleInterface = battleInterface;

            battleInterface.Get("AddGold", out luaAddGold);
            battleInterface.Get("UpdateMap", out luaUpdateMap);
            battleInterface.Get("KillEnemy", out luaKillEnemy);
            battleInterface.Get("ToBigIntStr", out luaToBigIntStr);
            battle = new Battle(battleInfo);
            // The pool root is set before the map and the first wave are built below.
            battle.poolRoot = transform.Find("Pool");
            battleUpdate = Util.AddMissingComponent<BattleUpdate>(gameObject);
            battleUpdate.Init(battle);
            UnitView.Initiallize();

            // BigInteger gold is handed to Lua as a decimal string.
            battle.battleEvent.AddGoldEvent += (gold) =>
            {
                luaAddGold(gold.ToString());
            };
            battle.battleEvent.GameOverEvent += OnGameOver;

            battle.battleEvent.KillEnemyEvent += () =>
            {
                luaKillEnemy();
            };
            battleEvent = battle.battleEvent;
            // The map is built before the wave spawns, and the rainbow timer is set up last.
            battle.map.Init(battleInfo.mapId);
            battle.spawnMgr.SpawnWave(battleInfo.wave);
            battle.battleProperty.Init(battleInfo.runes, battleInfo.buffs, battleInfo.techs, battleInfo.towerKindLevels);
            InitRainbowTime();

        }
        void InitRainbowTime()
        {
            var rainbow = battle.battleInfo.rainbow;
            // interval holds the lower and upper bounds of the random delay between rainbow drops.
            var interval = table.Config.Instance.Common[0].RainbowTimeDropCD;

            if (rainbow.unlocked)
            {
                // When already unlocked, the next drop comes a random delay after the last one.
                rainbow.nextTime = rainbow.lastTime + Random.Range(interval[0], interval[1]);
                return;
            }
            else
            {
                int unlockLevel = table.Config.Instance.GetModularUnlockByUnlockType(table.UnlockType.RainbowTime, null).PveId;
                // Declared as null first so the lambda can refer to itself and unsubscribe once it
                // has fired.
                Action<int> onPveBest = null;
                onPveBest = delegate (int best)
                {
                    // best uses the same encoding as OnGameOver, mapId * 100 + wave.
                    if (best >= unlockLevel)
                    {
                        rainbow.unlocked = true;
                        // The current time is the server time at start plus whole seconds since
                        // startup, so the first drop becomes due at once.
                        int nowTime = battle.battleInfo.serverTime + (int)Time.realtimeSinceStartup;
                        rainbow.nextTime = nowTime;
                        battle.battleEvent.PveBestEvent -= onPveBest;
                    }

                };
                battle.battleEvent.PveBestEvent += onPveBest;
            }
        }
        public void SwitchMap()
        {
            battle.map.Init(battle.battleInfo.mapId);
            battle.spawnMgr.SpawnWave(battle.battleInfo.wave);
        }
        public void GetRune(Rune rune)
        {
            battle.battleProperty.GetRune(rune);
            // ChangeProperty makes Battle recompute every tower's attack power on its next tick.
            battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.ChangeProperty });
        }
        public void PowerSave(bool enable)
        {
            battle.battleInfo.powerSave = enable;
        }
        public void GetTech(Tech tech)
        {
            battle.battleProperty.GetTech(tech);
            battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.ChangeProperty });
        }
        public void DoubleGold(bool on)
        {
            if (battle != null)
            {
                // Sets the gold multiplier to 2 when on and 1 otherwise; a call before
                // CreateBattle is ignored.
                battle.battleProperty.buffDoubleGold = on ? 2 : 1;
            }
        }
        public void BuildTower(int towerId, int towerType, GameObject go, int address)
        {
            // Arguments are ordered as DoRecords reads them, and the tower appears on the next
            // tick.
            battle.battleRecord.Record(new BattleRecord.OneRecord(){
                type =   BattleRecord.RecordType.BuildTower,
                args = new int[] { towerId, towerType, address },
                go = go
            });
        }
        public void SellTower(int towerId)
        {
            battle.battleRecord.Record(new BattleRecord.OneRecord()
            {
                type = BattleRecord.RecordType.SellTower,
                args = new int[] { towerId }
            });
            // Runs a full tick at once so the sale is applied now. This also advances monsters,
            // spawning and bullets by one step.
            battle.Update();
        }
        public void MoveTower(int towerId, int address)
        {
            battle.battleRecord.Record(new BattleRecord.OneRecord()
            {
                type =   BattleRecord.RecordType.MoveTower,
                args = new int[] {
                    towerId, address
                }
            });
       
        }
        public void SetTowerStartWork(int towerId)
        {
            battle.battleRecord.Record(new BattleRecord.OneRecord()
            {
                type = BattleRecord.RecordType.WakeTower,
                args = new int[] { towerId }
            });



        }
        public void SetTowerStopWork(int towerId)
        {
            battle.battleRecord.Record(new BattleRecord.OneRecord()
            {
                type = BattleRecord.RecordType.SleepTower,
                args = new int[] { towerId }
            });
            
        }

        /// <summary>
        /// Only checks the target cell and, in edit mode, recomputes paths; the tower itself moves
        /// through a MoveTower record. Returns -1 for a cell outside the map or an obstacle, start
        /// or end cell, and the id of any tower already there. Outside edit mode it returns -2 when
        /// the cell is on a monster path. In edit mode it returns -3 when no route remains. It
        /// returns 0 when the move is allowed.
        /// </summary>
        public int TryMoveTower(int address, int newAddress, bool editMode)
        {
            MapGrid gridInfo;
            Vector2Int newGrid = BattleFunc.Address2GridPos(newAddress);
            if (this.battle.map.mapData.mapGrids.TryGetValue(newGrid, out gridInfo))
            {
                if (gridInfo.brush == Brush.Obstacle || gridInfo.brush == Brush.Start || gridInfo.brush == Brush.End)
                {
                    return -1;
                }
                Tower  tower = this.battle.GetTower(newGrid);
                if (null != tower)
                {
                    return tower.towerId;
                }
                if (!editMode)
                {
                    if (this.battle.map.IsOnPath(newGrid))
                    {
                        return -2;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else // edit mode
                {
                    PathFind pathFind = new PathFind();
                    // Builds occupancy as it would be after the move, with the target cell added
                    // and the source cell freed, before pathfinding runs.
                    Dictionary<Vector2Int, bool> towers = this.battle.GetTowerData();
                    towers.Add(newGrid, true);
                    towers.Remove(BattleFunc.Address2GridPos(address));
                    Dictionary<Vector2Int, List<Vector2Int>> paths = pathFind.Find(this.battle.map.mapData, towers);
                    if (null == paths)
                    {
                        return -3;
                    }
                    // Paths are replaced only when a route was found.
                    this.battle.map.SetPath(paths);
                    return 0;
                }
            }
            else
            {
                return -1;
            }
        }
        private void OnDestroy()
        {
            luaAddGold = null;
            luaUpdateMap = null;
            luaKillEnemy = null;
            luaToBigIntStr = null;
            battleInterface.Dispose();
            battleInterface = null;
            Util.RemoveEvent(battleEvent, "MonsterThreat");
            Util.RemoveEvent(battleEvent, "GameOverEvent");
            Util.RemoveEvent(battleEvent, "RainbowEvent");
        }
        public void OnGameOver(bool win)
        {
            if (win)
            {
                int wave = battle.spawnMgr.curWave;
                int mapId = battle.battleInfo.mapId;
                // In loop mode the same wave is replayed and battleInfo is left unchanged.
                if (loopWaveMode)
                {
                    battle.spawnMgr.SpawnWave(wave);
                    return;
                }
                // Waves run from 1 to 10 per map. Winning wave 10 moves to wave 1 of the next map
                // and discards the stored paths so the new map does not reuse them; no wave is
                // spawned in that branch.
                if (wave < 10)
                {
                    wave++;
                    battle.spawnMgr.SpawnWave(wave);
                }
                else
                {
                    wave = 1;
                    mapId++;
                    battle.battleInfo.paths = null;
                }
                battle.battleInfo.mapId = mapId;
                battle.battleInfo.wave = wave;
                // Progress is encoded as mapId * 100 + wave; winning wave 10 of map 2 gives map 3
                // wave 1, so 301.
                int newBest = battle.battleInfo.wave + battle.battleInfo.mapId * 100;
                if (newBest > battle.battleInfo.best)
                {
                    battle.battleInfo.best = newBest;
                    battle.battleEvent.DispatchPveBest(newBest);
                }
                luaUpdateMap(battle.battleInfo.mapId, wave);
            }
            else
            {
                // A loss clears the field on the next tick, drops back one wave (wave 1 stays at
                // 1) and respawns it. Lua is told only when the wave changed.
                battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.KillAllMonsters });
                int wave = battle.spawnMgr.curWave;
                if (wave > 1)
                {
                    wave--;
                    luaUpdateMap(battle.battleInfo.mapId, wave);
                }
                battle.spawnMgr.SpawnWave(wave);
                // Checked after the decrement, so losing on wave 2 replays wave 1 without entering
                // loop mode.
                if (wave > 1)
                {
                    loopWaveMode = true;
                }
            }
        }
        public void Challenge()
        {
            // Clears the current monsters, starts the next wave without the 10-wave cap used in
            // OnGameOver, and leaves loop mode.
            battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.KillAllMonsters });
            int wave = battle.spawnMgr.curWave;
            wave++;
            battle.spawnMgr.SpawnWave(wave);
            battle.battleInfo.wave = wave;
            loopWaveMode = false;
        }
        public void EditPath(bool start)
        {
            // Pausing stops spawning and keeps CheckGameWin from ending the wave while the path is
            // edited. Leaving edit mode restarts the current wave from the beginning.
            battle.isPause = start;
            if (start)
            {
                battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.KillAllMonsters });
            }
            else
            {
                int wave = battle.spawnMgr.curWave;
                battle.spawnMgr.SpawnWave(wave);
            }
        }
        public void TowerLevelUp(int towerUpgradeType, int level)
        {
            // Every tower type in the upgrade group gets the new level, both in the saved levels
            // and on towers already built.
            List<int> lst = table.Config.Instance.GetTowerTypeList(towerUpgradeType);
            foreach (var item in lst)
            {
                battle.battleInfo.TowerLevelUp(item, level);
            }
            foreach (var item in battle.towers)
            {
                var t = item as Tower;
                if (lst.Contains(t.towerDef.Type))
                {
                    t.TowerLevel = level;
                }
            }
            battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.ChangeProperty});
        }
        public void TowerKindAddition(int towerKind, int level)
        {
            battle.battleProperty.RefreshKindAddition(towerKind, level);
            battle.battleRecord.Record(new BattleRecord.OneRecord() { type = BattleRecord.RecordType.ChangeProperty });
        }
        public List<List<int>> GetMapPaths()
        {
            List<List<int>> paths = new List<List<int>>();
            // Produces one address list per path, in the map's dictionary order.
            foreach (var item in battle.map.paths.Values)
            {
                List<int> line = new List<int>();
                foreach (var point in item.path)
                {
                    line.Add(BattleFunc.GridPos2Address(point));
                }
                paths.Add(line);
            }
            return paths;
        }
        public void PauseSpawnMonster()
        {
            battle.spawnMgr.pauseSpawnMonser = true;
        }
        public void ResumeSpawnMonster()
        {
            battle.spawnMgr.pauseSpawnMonser = false;
        }
    }
}
