/*
 * Creates and removes battle units. SpawnMonster builds a Monster, spawns its model from the pool,
 * links model and unit both ways, starts its state machine in the run state, attaches a blood bar
 * and registers it with the battle. SpawnTower wraps a GameObject the caller already holds, gives
 * it a state machine with a SkillComplete trigger, places it under the pool root and hands it to
 * battle.AddTower. Despawning always marks the unit dead and clears its buff effects; for monsters
 * it also returns the model to the pool, can grant gold and fire events, and spawns a death
 * effect.
 */
using UnityEngine;

namespace TDBattle
{
    public class Actions
    {
        private Battle battle;

        public Actions(Battle battle)
        {
            this.battle = battle;
        }

        public Monster SpawnMonster(int monsterId, Vector2 monsterPos, MapPath path)
        {
            var monsterDef = table.Config.Instance.GetMonsterById(monsterId);

            var monster = new Monster(battle, monsterId, path);

            // Map positions are 2D; the Vector2 y becomes world z and height is 0.
            var pos = new Vector3(monsterPos.x, 0, monsterPos.y);

            var go = EzPool.Spawn(monsterDef.Model, battle.poolRoot, pos);
            Util.SetChildrenLayer(go, BattleLayer.battle);

            // Unit and view reference each other, so each side can reach the other later.
            var unitView = Util.AddMissingComponent<UnitView>(go);
            unitView.unit = monster;
            monster.view = unitView;
            unitView.PlayAnim("run");


            monster.fsm = StateMachine.CreateWithInitState(typeof(MonsterState), MonsterState.MonsterRun, monster);

            var bloodBarGo = EzPool.Spawn("bloodbar", go.transform);
            Util.SetChildrenLayer(bloodBarGo, BattleLayer.battle);

            var bloodBar = Util.AddMissingComponent<BloodBar>(bloodBarGo);
            // The Green and Red children are looked up only while the fields are still null, as on
            // a freshly added component.
            if (bloodBar.mBloodgreen == null)
            {
                bloodBar.mBloodgreen = Util.FindChild(bloodBarGo.transform, "Green").gameObject;
            }

            if (bloodBar.mBloodred == null)
            {
                bloodBar.mBloodred = Util.FindChild(bloodBarGo.transform, "Red").gameObject;
            }

            // The bar sits 3 units up, pushed along local z by the model's Head value.
            bloodBarGo.transform.localPosition = new Vector3(0f, 3f, monster.modelDef.Head);
            monster.bloodBar = bloodBarGo.GetComponent<BloodBar>();
            monster.bloodBar.Init(false);

            // Pos and LastPos both start at the spawn point, so the monster begins with no earlier
            // position.
            monster.Pos = pos;
            monster.LastPos = pos;
            // Being in battle.monsters makes the monster findable by skill target searches;
            // moveUnits is a separate list.
            battle.monsters.Add(monster);
            battle.moveUnits.Add(monster);

            return monster;
        }

        public Tower SpawnTower(int towerId, int towerType, GameObject go, Vector2Int position)
        {
            //check tower skill
            var towerDef = table.Config.Instance.GetTowerByType(towerType);

            var tower = new Tower(battle, towerId, towerType);

            Util.SetChildrenLayer(go, BattleLayer.battle);
            var unitView = Util.AddMissingComponent<UnitView>(go);
            unitView.unit = tower;
            tower.view = unitView;

            // The tower starts in Stand; the one trigger, SkillComplete, brings it from Skill back
            // to Stand.
            tower.fsm = StateMachine.CreateWithInitState(typeof(TowerState), TowerState.Stand, tower);
            StateMachine.Trigger[] towerTriggers =
            {
                new StateMachine.Trigger()
                {
                    name = "SkillComplete",
                    from = TowerState.Skill,
                    to = TowerState.Stand,
                },
            };
            tower.fsm.Configure(towerTriggers);

            // Grid x and y map to world x and z, the same plane used for monsters.
            var pos = new Vector3(position.x, 0, position.y);
            tower.Pos = pos;

            // The view is reparented under the pool root, and the local position there matches
            // tower.Pos.
            go.transform.parent = battle.poolRoot;
            go.transform.localPosition = pos;

            tower.gridPos = position;
            battle.AddTower(tower);
            return tower;
        }

        public void DespawnTower(Tower tower)
        {
            // Only the dead flag and buff effects are handled here; the tower's GameObject is left
            // as it is.
            tower.IsDead = true;
            tower.buffMgr.ClearBuffEffect();
        }

        public void DespawnMonster(Monster monster, bool addGold = true)
        {
            monster.IsDead = true;
            monster.buffMgr.ClearBuffEffect();
            // The model goes back to the pool first; monster.Pos is still read afterwards for the
            // gold fly and the death effect.
            EzPool.Despawn(monster.view.gameObject);


            // With addGold false, the kill event, gold and fly are skipped, but DispatchDead and
            // the death effect still run.
            if (addGold)
            {
                battle.battleEvent.DispatchKillEnemy();
                // Rates go through thousandths to stay in BigInteger. Example: gold 100, rate 0.5,
                // double 2 gives 100*1500*2/1000 = 300.
                battle.battleEvent.DispatchAddGoldEvent(monster.gold *
                                                        new System.Numerics.BigInteger((1 + battle.battleProperty.runeMonsterDropMoreGoldRate) *
                                                            1000f) * battle.battleProperty.buffDoubleGold / 1000);
                var flyPos = monster.Pos;
                // Both ends of the gold fly are raised to height 12.
                flyPos.y = 12;
                var goldPos = battle.battleInfo.goldPosition;
                goldPos.y = 12;
                // The flying icon count is monsterDef.Gold rounded up, not the gold amount
                // dispatched above.
                ResFly.BattleFly(ResFly.ItemId.Gold, Mathf.CeilToInt(monster.monsterDef.Gold), flyPos,
                    goldPos, battle.poolRoot, null);
            }

            monster.DispatchDead(addGold);
            if (!string.IsNullOrEmpty(monster.monsterDef.DeadEffect))
            {
                EzPool.TrySpawn(monster.monsterDef.DeadEffect, battle.poolRoot, monster.Pos);
            }
        }
    }
}
