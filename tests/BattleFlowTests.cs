/*
 * Drives whole battles through BattleScene and checks what the Lua battle interface recorded:
 * UpdateMap entries of "mapId:wave", the kill count and the best-progress value. RunUntil advances
 * simulated time until a condition holds. Maps reads the recorded map reports, so an empty string
 * means no map or wave change has been reported yet. The tests cover winning, losing, looping,
 * switching maps, and pausing or editing the path. The last test exercises BattleTimer on its own,
 * checking the tick index at which each callback fires.
 */
using System.Collections.Generic;
using System.Linq;
using TDBattle;
using UnityEngine;
using Xunit;

public class BattleFlowTests
{
    /// <summary>
    /// Steps the scene 0.5 s at a time until done returns true or maxSeconds pass, then fails if
    /// the condition still does not hold. done is checked before each step, so a condition that is
    /// already true runs no frames, and maxSeconds 20 allows at most 40 steps.
    /// </summary>
    static void RunUntil(BattleScene scene, System.Func<bool> done, float maxSeconds)
    {
        for (float t = 0; t < maxSeconds && !done(); t += 0.5f)
        {
            scene.Run(0.5f);
        }
        Assert.True(done());
    }

    /// <summary>
    /// Joins every recorded UpdateMap call with commas, so "1:2,1:4" means two reports in that
    /// order; Lua's table.concat gives "" for an empty table.
    /// </summary>
    static string Maps(BattleScene scene)
    {
        return (string)scene.Recorded("table.concat(maps, ',')");
    }

    [Fact]
    public void KillingTheWholeWaveWinsItSpawnsTheNextAndRaisesTheBest()
    {
        // Both towers are type 101, so this level-5 entry applies to each of them.
        using var scene = new BattleScene(s => s.Info.towerLevels.Add(new TowerLevel { towerType = 101, towerLevel = 5 }));
        scene.Build(1, 101, 2, -1);
        scene.Build(2, 101, 4, -1);
        int? best = null;
        scene.Battle.battleEvent.PveBestEvent += b => best = b;

        // "1:2" means map 1, wave 2: clearing wave 1 reports the next wave on the same map.
        RunUntil(scene, () => Maps(scene) != "", 20);
        Assert.Equal("1:2", Maps(scene));
        // Wave 1 holds four monsters, which matches the one out and three to come in the
        // path-editing test below.
        Assert.Equal(4L, scene.Recorded("kills"));
        // The expected bests fit mapId × 100 + wave: map 1, wave 2 gives 102, and map 2, wave 1
        // gives 201 in the next test.
        Assert.Equal(102, best);
        Assert.Equal(102, scene.Battle.battleInfo.best);
        Assert.Equal(2, scene.Battle.spawnMgr.curWave);
        // Best 102 reaches the rainbow-time unlock level.
        Assert.True(scene.Info.rainbow.unlocked);
        // Wave 2's six monsters have begun to spawn.
        Assert.InRange(scene.Battle.spawnMgr.leftMonsterCount, 1, 5);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void AfterWaveTenTheNextMapStartsWithoutSavedRoutesOnceSwitched()
    {
        // Builds (0,0),(1,0),(2,0), then column 3 from (3,0) down to (3,-8), 12 cells in all. The
        // second route maps each x below 3 to 6 - x, so it starts at (6,0). This gives one route
        // from each start to the same end, which the start tests require before saved routes are
        // reused.
        var route = new[] { 0, 1, 2 }.Select(x => new Vector2Int(x, 0)).Concat(Enumerable.Range(0, 9).Select(i => new Vector2Int(3, -i)));
        var saved = new List<List<int>>
        {
            route.Select(BattleFunc.GridPos2Address).ToList(),
            route.Select(c => BattleFunc.GridPos2Address(c.x == 3 ? c : new Vector2Int(6 - c.x, 0))).ToList(),
        };
        using var scene = new BattleScene(s =>
        {
            s.Info.wave = 10;
            s.Info.paths = saved;
        });
        Assert.Equal(saved, scene.Agent.GetMapPaths());

        // Winning at wave 10 moves to map 2, wave 1, and the saved paths are dropped.
        scene.Battle.battleEvent.DispatchGameOver(true);
        Assert.Equal("2:1", Maps(scene));
        Assert.Equal(2, scene.Battle.battleInfo.mapId);
        Assert.Equal(201, scene.Battle.battleInfo.best);
        Assert.Null(scene.Battle.battleInfo.paths);

        // SwitchMap builds the new map's route by search; here it is a single route from (0,0) to
        // (4,-4).
        scene.Agent.SwitchMap();
        var paths = scene.Agent.GetMapPaths().Single().Select(BattleFunc.Address2GridPos).ToList();
        Assert.Equal(new Vector2Int(0, 0), paths[0]);
        Assert.Equal(new Vector2Int(4, -4), paths.Last());
        // The old map's road tiles went back to the pool: one tile per inner cell of the new route.
        var tiles = scene.Agent.transform.Find("Pool").GetComponentsInChildren<PoolObject>().Where(p => p.name.StartsWith("road_"));
        Assert.Equal(paths.Count - 2, tiles.Count());
        scene.Run(0.5f);
        var monster = (Monster)scene.Battle.monsters.Single();
        Assert.Equal(monster.monsterDef.HP * 6, (int)monster.MaxLife);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void AMonsterAtTheEndLosesTheWaveStepsBackAndLoopsUntilChallenge()
    {
        // Counts only GameOverEvent calls with win false.
        int losses = 0;
        using (var first = new BattleScene())
        {
            first.Battle.battleEvent.GameOverEvent += win => losses += win ? 0 : 1;
            // No towers are built, so a wave-1 monster reaches the end within 15 seconds.
            RunUntil(first, () => losses > 0, 15);
            // At wave 1 there is no step back and no loop mode.
            Assert.Equal("", Maps(first));
            Assert.Equal(1, first.Battle.spawnMgr.curWave);
            first.Battle.battleEvent.DispatchGameOver(true);
            Assert.Equal("1:2", Maps(first));
        }

        // Starting at wave 3, a loss steps back and reports "1:2".
        using var scene = new BattleScene(s => s.Info.wave = 3);
        List<Unit> field = null;
        // ??= keeps the snapshot from the first game-over only.
        scene.Battle.battleEvent.GameOverEvent += win => field ??= scene.Battle.monsters.ToList();
        RunUntil(scene, () => Maps(scene) != "", 10);
        Assert.Equal("1:2", Maps(scene));
        Assert.Equal(2, scene.Battle.spawnMgr.curWave);
        // The field is cleared on the next tick, without kills.
        scene.Battle.Update();
        Assert.All(field, m => Assert.True(m.IsDead));
        Assert.Equal(0L, scene.Recorded("kills"));

        // In loop mode a win stays on wave 2 and adds no map report.
        scene.Battle.battleEvent.DispatchGameOver(true);
        Assert.Equal(2, scene.Battle.spawnMgr.curWave);
        Assert.Equal("1:2", Maps(scene));

        // Challenge moves to wave 3, so the next win reports "1:4" and the record becomes
        // "1:2,1:4".
        scene.Agent.Challenge();
        Assert.Equal(3, scene.Battle.spawnMgr.curWave);
        Assert.Equal(3, scene.Battle.battleInfo.wave);
        scene.Battle.battleEvent.DispatchGameOver(true);
        Assert.Equal("1:2,1:4", Maps(scene));
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void EditPathAndPausingStopSpawningUntilResumed()
    {
        using var scene = new BattleScene();
        scene.Run(2);
        Assert.Equal(2, scene.Battle.monsters.Count);

        // Pausing stops new spawns, while monsters already out keep walking.
        scene.Agent.PauseSpawnMonster();
        var walker = (Monster)scene.Battle.monsters[0];
        float walked = walker.moveDist;
        scene.Run(3);
        Assert.Equal(2, scene.Battle.monsters.Count);
        Assert.True(walker.moveDist > walked);
        scene.Agent.ResumeSpawnMonster();
        scene.Run(1);
        Assert.Equal(3, scene.Battle.monsters.Count);

        // Editing the path removes every monster without counting kills.
        scene.Agent.EditPath(true);
        scene.Run(3);
        Assert.Empty(scene.Battle.monsters);
        Assert.Equal(0L, scene.Recorded("kills"));

        // Leaving edit mode restarts wave 1 from its first monster.
        scene.Agent.EditPath(false);
        scene.Run(0.5f);
        // Wave 1 restarts: one monster out, three to come.
        Assert.Single(scene.Battle.monsters);
        Assert.Equal(3, scene.Battle.spawnMgr.leftMonsterCount);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void TimerWheelFiresEachTimerOnItsTickAcrossTheWheels()
    {
        var timer = new BattleTimer();
        var fired = new List<string>();
        // The half-frame margin keeps each delay off a frame boundary, so Ticks(n) should fire on
        // tick n.
        float Ticks(int n) => (n + 0.5f) * BattleDefine.FrameLen;
        OnTimeOut Note(string name) => () => fired.Add(name + "@" + timer.Index);

        // Both the next-frame timer and the zero delay fire on the first Update, which is tick 1.
        timer.NextFrame(Note("next"));
        timer.TimeOut(0, Note("zero"));
        // Timers added inside this callback count from tick 3: NextFrame fires at 4, and 16500
        // ticks later is 16503.
        timer.TimeOut(Ticks(3), args =>
        {
            fired.Add(args[0] + "@" + timer.Index);
            // Timers added during dispatch count from the current tick.
            timer.NextFrame(Note("after3"));
            timer.TimeOut(Ticks(16500), Note("far"));
        }, "three");
        // Removed timers never fire, whether they were due soon (5 ticks) or far off (400 ticks).
        timer.RemoveTimer(timer.TimeOut(Ticks(5), Note("removed")));
        timer.RemoveTimer(timer.TimeOut(Ticks(400), Note("removedOuter")));
        timer.TimeOut(Ticks(300), Note("300"));
        timer.TimeOut(Ticks(20000), Note("20000"));
        // 20010 updates reach past the latest timer, due at tick 20000.
        for (int i = 0; i < 20010; i++)
        {
            timer.Update();
        }
        Assert.Equal(new[] { "next@1", "zero@1", "three@3", "after3@4", "300@300", "far@16503", "20000@20000" }, fired);
    }
}
