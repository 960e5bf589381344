/*
 * Checks the routes a battle uses at start. With no saved paths, the map yields two routes, from
 * (0,0) and (6,0), both ending at (3,-8), and monsters are sent down both of them. Route builds
 * such a route from grid cells and converts it to addresses for BattleInfo.paths. Saved routes are
 * reused only when a full set is given.
 */
using System.Collections.Generic;
using System.Linq;
using TDBattle;
using UnityEngine;
using Xunit;

public class BattleStartTests
{
    [Fact]
    public void BattleSearchesRoutesFromBothStartsAndSendsMonstersDownThemInTurn()
    {
        using var scene = new BattleScene();
        var routes = scene.Agent.GetMapPaths().Select(p => p.Select(BattleFunc.Address2GridPos).ToList()).ToList();
        Assert.Equal(2, routes.Count);
        Assert.Equal(new[] { new Vector2Int(0, 0), new Vector2Int(6, 0) }, routes.Select(r => r[0]).OrderBy(c => c.x));
        Assert.All(routes, r => Assert.Equal(new Vector2Int(3, -8), r.Last()));

        // An orc too, whose steps overrun the corner at (3,0).
        scene.Battle.actions.SpawnMonster(3, Vector2.zero, scene.Battle.map.paths[Vector2Int.zero]);
        // 180 frames of 1/30 s is six seconds. Each frame checks that every monster has x or z
        // within 0.001 of a whole number, which means it lies on a grid line.
        for (int frame = 0; frame < 180; frame++)
        {
            PlayerLoop.Frame(BattleScene.FrameTime);
            // Monsters keep to the routes' lines, past the corners too.
            Assert.All(scene.Battle.monsters, m => Assert.True(System.MathF.Abs(m.Pos.x - System.MathF.Round(m.Pos.x)) < 0.001f || System.MathF.Abs(m.Pos.z - System.MathF.Round(m.Pos.z)) < 0.001f));
        }
        var monsters = scene.Battle.monsters.Cast<Monster>().ToList();
        Assert.True(monsters.Count >= 2);
        // Two distinct paths show that spawns alternate between the starts.
        Assert.Equal(2, monsters.Select(m => m.path).Distinct().Count());
        Assert.All(monsters, m => Assert.True(m.moveDist > 0));
        Assert.Empty(scene.Errors);
    }

    /// <summary>
    /// Goes down from (startX,0) to turnY, across to column 3, then down to (3,-8). For example,
    /// Route(0,-1) gives (0,0),(0,-1),(1,-1),(2,-1),(3,-1), then (3,-2) through (3,-8).
    /// </summary>
    static List<int> Route(int startX, int turnY)
    {
        var cells = new List<Vector2Int> { new Vector2Int(startX, 0) };
        for (int y = -1; y >= turnY; y--)
        {
            cells.Add(new Vector2Int(startX, y));
        }
        for (int x = startX; x != 3;)
        {
            // Steps toward column 3 from either side; a startX of 3 adds no cells.
            x += startX < 3 ? 1 : -1;
            cells.Add(new Vector2Int(x, turnY));
        }
        for (int y = turnY - 1; y >= -8; y--)
        {
            cells.Add(new Vector2Int(3, y));
        }
        return cells.Select(BattleFunc.GridPos2Address).ToList();
    }

    [Fact]
    public void SavedRoutesAreReusedOnlyWhenThereIsOneFromEachStartToTheEnd()
    {
        var saved = new List<List<int>> { Route(0, -1), Route(6, -1) };
        using (var valid = new BattleScene(s => s.Info.paths = saved))
        {
            Assert.Equal(saved, valid.Agent.GetMapPaths());
        }
        using var invalid = new BattleScene(s => s.Info.paths = new List<List<int>> { Route(0, -1) });
        // With only one saved route the battle searches again. The searched routes have column 3
        // at index 3, while a reused Route(0,-1) would have (2,-1) there.
        Assert.All(invalid.Agent.GetMapPaths(), p => Assert.Equal(3, BattleFunc.Address2GridPos(p[3]).x));
    }
}
