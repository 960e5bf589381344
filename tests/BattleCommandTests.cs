/*
 * Checks the tower commands of BattleAgent and the map's routes, road tiles and object pool. At
 * turns a grid cell into the address the agent's calls take. Build and move commands are queued
 * and take effect on the next battle Update, while selling applies at once. TryMoveTower answers
 * with a code per cell and, in edit mode, replans the routes that GetMapPaths returns. Each battle
 * test ends by checking that no error was logged.
 */
using System.Collections.Generic;
using System.Linq;
using TDBattle;
using UnityEngine;
using Xunit;

public class BattleCommandTests
{
    static int At(int x, int y)
    {
        return BattleFunc.GridPos2Address(new Vector2Int(x, y));
    }

    [Fact]
    public void BuildAndMoveApplyOnTheNextTickAndSellAtOnce()
    {
        using var scene = new BattleScene();
        var model = EzPool.Spawn("t_archer");
        // Takes the already-spawned model, which becomes the tower's view.
        scene.Agent.BuildTower(7, 201, model, At(2, -1));
        Assert.Null(scene.Battle.GetTower(new Vector2Int(2, -1)));
        // The build is queued; this Update applies it.
        scene.Battle.Update();
        var tower = scene.Battle.GetTower(new Vector2Int(2, -1));
        Assert.Equal(7, tower.towerId);
        Assert.Same(model, tower.view.gameObject);

        scene.Agent.MoveTower(7, At(4, -3));
        Assert.Same(tower, scene.Battle.GetTower(new Vector2Int(2, -1)));
        scene.Battle.Update();
        Assert.Same(tower, scene.Battle.GetTower(new Vector2Int(4, -3)));
        Assert.Equal(new Vector2Int(4, -3), tower.gridPos);
        // Grid (x, y) is placed at world (x, 0, y).
        Assert.Equal(new Vector3(4, 0, -3), model.transform.position);

        scene.Agent.SellTower(7);
        Assert.DoesNotContain(tower, scene.Battle.towers);
        // Selling frees the cell at once, so placing a tower there is allowed again.
        Assert.Equal(0, scene.Agent.TryMoveTower(0, At(4, -3), false));
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void ASleepingTowerDoesNotAttackUntilWoken()
    {
        using var scene = new BattleScene(s => s.Info.towerLevels.Add(new TowerLevel { towerType = 101, towerLevel = 5 }));
        scene.Build(1, 101, 2, -1);
        // Put to sleep as soon as it is built; for 5 s there are no kills and every monster keeps
        // full life.
        scene.Agent.SetTowerStopWork(1);
        scene.Run(5);
        Assert.Equal(0L, scene.Recorded("kills"));
        Assert.All(scene.Battle.monsters, m => Assert.Equal(((Monster)m).MaxLife, ((Monster)m).Life));

        scene.Agent.SetTowerStartWork(1);
        scene.Run(3);
        Assert.True((long)scene.Recorded("kills") > 0);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void TryMoveTowerAnswersEachCodeAndReroutesInEditMode()
    {
        using var scene = new BattleScene();
        scene.Build(1, 101, 2, -1);
        var agent = scene.Agent;
        foreach (var cell in new[] { At(2, -2), At(0, 0), At(3, -8), At(0, -9) })
        {
            // Each of these cells is refused with -1.
            Assert.Equal(-1, agent.TryMoveTower(0, cell, false));
        }
        Assert.Equal(1, agent.TryMoveTower(0, At(2, -1), true));
        Assert.Equal(-2, agent.TryMoveTower(0, At(3, -3), false));
        Assert.Equal(0, agent.TryMoveTower(0, At(4, -1), false));

        var paths = agent.GetMapPaths();
        // Before any edit, every route passes (3,-2).
        Assert.All(paths, p => Assert.Contains(At(3, -2), p));
        // (3,-4) is the only gap in its row: the routes stay as they were.
        Assert.Equal(-3, agent.TryMoveTower(At(2, -1), At(3, -4), true));
        Assert.Equal(paths, agent.GetMapPaths());

        // Moving tower 1 onto (3,-2) in edit mode replans: two routes, neither through that cell,
        // both ending at (3,-8).
        Assert.Equal(0, agent.TryMoveTower(At(2, -1), At(3, -2), true));
        paths = agent.GetMapPaths();
        Assert.Equal(2, paths.Count);
        Assert.All(paths, p =>
        {
            Assert.DoesNotContain(At(3, -2), p);
            Assert.Equal(At(3, -8), p.Last());
        });
        // With a tower on (2,-3) too, the route from (0,0) goes round by (5,0), the fewest turns.
        scene.Build(2, 101, 2, -3);
        Assert.Equal(0, agent.TryMoveTower(0, At(3, -2), true));
        Assert.Contains(agent.GetMapPaths(), p => p[0] == At(0, 0) && p.Contains(At(5, 0)));
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void JoinedRoutesGetAJunctionTileWhereTheyMeet()
    {
        using var scene = new BattleScene();
        // Road tiles in the pool, keyed by position.
        var tiles = scene.Agent.transform.Find("Pool").GetComponentsInChildren<PoolObject>()
            .Where(p => p.name.StartsWith("road_1_")).ToDictionary(p => p.transform.position);
        // Row 0 either side of (3,0), then (3,0) to (3,-7): the routes' ends get none.
        Assert.Equal(4 + 1 + 7, tiles.Count);
        // The tile where the routes join gets the junction piece.
        Assert.Equal("road_1_2", tiles[new Vector3(3, -4, 0)].name);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void PoolsReuseTheirObjectsAndLoadUnknownOnesOnTheNextFrame()
    {
        // Starts from an empty player loop, since the pool loads on frames.
        PlayerLoop.Reset();
        var errors = new List<string>();
        Application.LogCallback onLog = (condition, stack, type) =>
        {
            if (type == LogType.Error)
            {
                errors.Add(condition);
            }
        };
        Application.logMessageReceived += onLog;
        try
        {
            new EzPool();
            // Assets not loaded yet give null and start loading; the next frame finishes the known
            // one and logs an error for the unknown.
            Assert.Null(EzPool.TrySpawn("eff_dead"));
            Assert.Null(EzPool.TrySpawn("no_such_effect"));
            PlayerLoop.Frame(BattleScene.FrameTime);
            Assert.Contains(errors, e => e.StartsWith("addressables loadasset:no_such_effect failed"));

            var effect = EzPool.TrySpawn("eff_dead", null, new Vector3(1, 2, 3));
            Assert.True(effect.activeSelf);
            Assert.Equal(new Vector3(1, 2, 3), effect.transform.position);
            EzPool.Despawn(effect);
            Assert.False(effect.activeSelf);
            // Despawn returns the object to the pool, so the next Spawn reuses it and the one
            // after makes a new one.
            Assert.Same(effect, EzPool.Spawn("eff_dead"));
            Assert.NotSame(effect, EzPool.Spawn("eff_dead"));

            // AutoDespawn returns it two seconds after it was enabled; AutoHidden only hides.
            var hidden = new GameObject("hidden").AddComponent<AutoHidden>();
            PlayerLoop.Frames(61, BattleScene.FrameTime);
            Assert.True(effect.GetComponent<PoolObject>().isPooled);
            Assert.False(effect.activeSelf);
            Assert.False(hidden.gameObject.activeSelf);
            // The only errors are about the missing asset.
            Assert.All(errors, e => Assert.Contains("no_such_effect", e));
        }
        finally
        {
            // In finally so a failed assert still unhooks the log and clears the loop for later
            // tests.
            Application.logMessageReceived -= onLog;
            PlayerLoop.Reset();
        }
    }
}
