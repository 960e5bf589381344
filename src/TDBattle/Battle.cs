/*
 * Runs one fixed-step battle simulation and owns its subsystems, which are given this Battle in
 * their constructors. Each Update first applies the commands queued in battleRecord, then
 * snapshots positions and advances the timer. It then drops dead units, reorders monsters, reports
 * threat, and ticks monsters, working towers, spawning (unless paused) and bullets. UpdateView
 * interpolates drawn positions between the snapshot and the new positions, so rendering can run
 * between ticks. CheckGameWin polls through battleTimer until every monster of the wave is spawned
 * and gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

namespace TDBattle
{
    public class Battle
    {
        public BattleInfo battleInfo;

        public SpawnMgr spawnMgr;
        public Map map;
        public Actions actions;
        public Transform poolRoot;
        public BattleEvent battleEvent;
        public BulletMgr bulletMgr;
        public BattleTimer battleTimer;
        public BattleProperty battleProperty;
        public BattleRecord battleRecord;

        /// <summary>
        /// monsters and towers hold Unit but are cast to Monster and Tower throughout, so only
        /// those types should be added.
        /// </summary>
        public List<Unit> monsters = new List<Unit>();
        public List<Unit> towers = new List<Unit>();
        /// <summary>
        /// Every entry must also implement IDeadable, since Update casts to it when pruning.
        /// </summary>
        public List<IMovable> moveUnits = new List<IMovable>();
        /// <summary>
        /// Stops only spawning; monsters, towers and bullets keep updating while paused.
        /// </summary>
        public bool isPause;
        public Battle(BattleInfo battleInfo)
        {
            this.battleInfo = battleInfo;
            battleTimer = new BattleTimer();
            map = new Map(this);
            spawnMgr = new SpawnMgr(this);
            actions = new Actions(this);
            bulletMgr = new BulletMgr(this);
            battleEvent = new BattleEvent();
            battleProperty = new BattleProperty();
            battleRecord = new BattleRecord();
        }
        void CheckMonsterThreat()
        {
            // Runs every third rendered frame, not every tick.
            if (Time.frameCount % 3 == 0)
            {
                // Tracks the largest fraction of its path that any monster has reached; for the
                // first matching cell the loop body amounts to max = Math.Max(max, i / c).
                // Example: a monster on cell 15 of a 20-cell path gives 0.75, so 0.25 is
                // dispatched. With no monsters, or none standing on a path cell, 1 is dispatched.
                float max = 0;
                foreach (var item in monsters)
                {
                    Monster monster = item as Monster;
                    Vector2Int pos = BattleFunc.GetGridPos(monster.Pos.x, monster.Pos.z);
                    for (int i = 0, c = monster.path.path.Count; i < c; i++)
                    {
                        if (pos == monster.path.path[i])
                        {
                            float dist = ((float)i) / c;
                            if (dist <= max)
                            {
                                break;
                            }
                            max = dist;
                            break;
                        }
                    }
                }
                battleEvent.DispatchMonsterThreat(1 - max);
            }
        }
        void SortMonsters()
        {
            if (Time.frameCount % 3 == 0)
            {
                monsters.Sort((a, b) =>
                {
                    // Compares b with a, so the list ends up in descending moveDist order, with
                    // the monster that has moved farthest first.
                    return ((Monster)b).moveDist.CompareTo(((Monster)a).moveDist);
                });
            }
        }
        public void Update()
        {
            // Queued commands are applied first, so towers that are built, moved or sold take
            // effect before this tick's updates.
            DoRecords();
            // Positions are snapshotted before anything moves, so UpdateView interpolates across
            // exactly this tick.
            RecordLastPos();
            battleTimer.Update();

            // Dead units are pruned before the updates so they are not ticked again.
            moveUnits.RemoveAll(u => ((IDeadable)u).IsDead);
            monsters.RemoveAll(u => u.IsDead);
            towers.RemoveAll(u => u.IsDead);
            SortMonsters();
            CheckMonsterThreat();
            for (int i = 0; i < monsters.Count; i++)
            {
                monsters[i].Update();
            }

            for (int i = 0; i < towers.Count; i++)
            {
                // Towers put to sleep through a SleepTower record are skipped.
                if ((towers[i] as Tower).working)
                {
                    towers[i].Update();
                }
            }
            if (!isPause)
            {
                spawnMgr.Update();
            }
            bulletMgr.Update();
        }
        /// <summary>
        /// Searches linearly by id, and logs and returns null when the id is absent. DoRecords uses
        /// the result without a null check, so records must name an existing tower.
        /// </summary>
        Tower GetTower(int towerId)
        {
            foreach (Tower item in towers)
            {
                if (item.towerId == towerId)
                {
                    return item;
                }
            }
            BattleLog.Log("cant find tower", towerId);
            return null;
        }
        public Tower GetTower(Vector2Int vector2Int)
        {
            foreach (var item in towers)
            {
                // Matches by rounding the tower's x and z position to a grid cell, not by its
                // gridPos.
                if (BattleFunc.GetGridPos(item.Pos.ToVector2()) == vector2Int)
                {
                    return item as Tower;
                }
            }
            return null;
        }
        void DoRecords()
        {
            // Argument layouts per type: BuildTower is {towerId, towerType, address}, MoveTower is
            // {towerId, address}, and the other tower records are {towerId}. Addresses are
            // converted with Address2GridPos.
            foreach (var record in battleRecord.records)
            {
                switch (record.type)
                {
                    case BattleRecord.RecordType.BuildTower:
                        {
                            int towerId = record.args[0];
                            int towerType = record.args[1];
                            int address = record.args[2];
                            GameObject go = record.go;
                            this.actions.SpawnTower(towerId, towerType, go, BattleFunc.Address2GridPos(address));
                        }
                        break;
                    case BattleRecord.RecordType.MoveTower:
                        {
                            int towerId = record.args[0];
                            int address = record.args[1];
                            Tower tower = GetTower(towerId);
                            Vector2Int gridpos = BattleFunc.Address2GridPos(address);
                            // The tower is placed at height 0 and its view is moved directly, with
                            // no interpolation.
                            tower.Pos = new Vector3(gridpos.x, 0, gridpos.y);
                            tower.gridPos = gridpos;
                            tower.view.transform.position = tower.Pos;
                        }
                        break;
                    case BattleRecord.RecordType.SellTower:
                        {
                            int towerId = record.args[0];
                            Tower tower = GetTower(towerId);
                            actions.DespawnTower(tower);
                        }
                        break;
                    case BattleRecord.RecordType.SleepTower:
                        {
                            int towerId = record.args[0];
                            Tower tower = GetTower(towerId);
                            tower.working = false;
                            tower.view.PlayAnim("stand", 1f);
                        }
                        break;
                    case BattleRecord.RecordType.WakeTower:
                        {
                            int towerId = record.args[0];
                            Tower tower = GetTower(towerId);
                            tower.working = true;
                            tower.view.PlayAnim("stand", 1f);
                        }
                        break;
                    case BattleRecord.RecordType.KillAllMonsters:
                        {
                            // Each live monster is flagged dead before it is despawned. The list
                            // is then emptied at once rather than waiting for the RemoveAll in
                            // Update.
                            for (int i = 0; i < monsters.Count; i++)
                            {
                                Monster monster = monsters[i] as Monster;
                                if (!monster.IsDead)
                                {
                                    monster.IsDead = true;
                                    actions.DespawnMonster(monster, false);
                                }
                            }
                            monsters.Clear();
                        }
                        break;
                    case BattleRecord.RecordType.ChangeProperty:
                        // Recomputes every tower's attack power after runes, techs, levels or kind
                        // additions change.
                        for (int i = 0; i < towers.Count; i++)
                        {
                            (towers[i] as Tower).SetAttackPower();
                        }
                        break;
                    default:
                        break;
                }
            }
            // Cleared after the loop, so each record is applied exactly once.
            battleRecord.records.Clear();
        }
        void RecordLastPos()
        {
            for (int i = 0; i < moveUnits.Count; i++)
            {
                moveUnits[i].LastPos = moveUnits[i].Pos;
            }
        }
        public void UpdateView(float interpolation)
        {
            for (int i = 0; i < moveUnits.Count; i++)
            {
                var mover = moveUnits[i];
                // An interpolation of 0 draws the previous tick's position and 1 draws the current
                // one.
                mover.SetViewPos(Vector3.Lerp(mover.LastPos, mover.Pos, interpolation));
            }
        }

        public void CheckGameWin()
        {
            // While waves are still spawning or the battle is paused, polling stops without a
            // result.
            if (spawnMgr.leftMonsterCount > 0 || isPause)
            {
                return;
            }
            if (monsters.Count == 0)
            {
                battleEvent.DispatchGameOver(true);
                return;
            }
            // Otherwise it re-queues itself on battleTimer with delay 0 and checks again later.
            battleTimer.TimeOut(0, CheckGameWin);
        }
        public Dictionary<Vector2Int, bool> GetTowerData()
        {
            // Builds the set of occupied cells keyed by gridPos; a second tower on the same cell
            // is skipped rather than throwing.
            Dictionary<Vector2Int, bool> towerCells = new Dictionary<Vector2Int, bool>();
            for (int i = 0; i < towers.Count; i++)
            {
                Vector2Int gridPos = (towers[i] as Tower).gridPos;
                if (!towerCells.ContainsKey(gridPos))
                {
                    towerCells.Add(gridPos, true);
                }
            }
            return towerCells;
        }
        public void AddTower(Tower tower)
        {
            towers.Add(tower);
        }
    }
}
