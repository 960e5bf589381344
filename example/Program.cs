/*
 * Plays one scripted tower-defence session from a console entry point, doing the work of the host
 * scene and the game's Lua scripts. The scene objects come first, then the tables and a pool for
 * each prefab the "battle" load returns. One frame runs before the battle is built from a Lua
 * table of callbacks and a fresh BattleInfo. Towers go on free cells next to the routes, 240
 * simulated seconds run with a report every ten, and a rewarded video is played last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrareRia.Audio;
using NorvoBex.Api;
using NorvoBex.Platforms;
using table;
using TDBattle;
using UnityEngine;
using XLua;

/// <summary>
/// The start: builds the scene as the host does and plays the game's Lua scripts' part: loads the
/// tables, pre-loads the battle's pools, starts a battle with a Lua battle interface and a new
/// player's data, builds towers beside the route, runs frames and watches a rewarded video.
/// </summary>
class Program
{
    /// <summary>
    /// Thirty frames of this length make one second, so each pass of the 240-pass loop advances one
    /// second of battle time.
    /// </summary>
    const float FrameTime = 1f / 30;

    static void Main()
    {
        // The host builds the scene.
        new GameObject("YZAdBridge").AddComponent<YZAdBridge>();
        var ads = new GameObject("MidavanAdsController").AddComponent<MidavanAdsController>();
        new GameObject("YZTipManager").AddComponent<YZTipManager>();
        new GameObject("AudioManager").AddComponent<AudioManager>().Setup();
        var agent = new GameObject("BattleAgent").AddComponent<BattleAgent>();
        // The report loop finds this child by the name "Pool" and reads the UnitView components
        // below it, so the name must match.
        new GameObject("Pool").transform.SetParent(agent.transform);

        // The scripts load the tables and pre-load the battle's pools.
        Config.TableLogger.AddTarget(new DebuggerTarget());
        Console.WriteLine("Tables loaded: " + Config.Instance.Tower.Count + " towers, " + Config.Instance.Monster.Count + " monsters");
        new EzPool();
        TDBattle.Util.LoadGameObjectsAsync("battle").Completed += handle =>
        {
            foreach (var prefab in handle.Result)
            {
                EzPool.AddPool(new PoolInfo(prefab.name, prefab, 2, false));
            }
            Console.WriteLine("Pools ready: " + handle.Result.Count);
        };
        PlayerLoop.Frame(FrameTime);

        // The battle interface, written in Lua.
        var luaEnv = new LuaEnv();
        // DoString returns an array of the chunk's results, and [0] is the returned table. Its
        // functions share the chunk's globals gold and kills inside luaEnv. AddGold passes its
        // argument through tonumber, and ToBigIntStr returns its argument unchanged.
        var battleInterface = (LuaTable)luaEnv.DoString(@"
            gold, kills = 0, 0
            return {
                AddGold = function(added)
                    gold = gold + tonumber(added)
                    print('AddGold +' .. added .. ', gold ' .. gold)
                end,
                UpdateMap = function(mapId, wave)
                    print('UpdateMap: map ' .. mapId .. ', wave ' .. wave .. ' (' .. kills .. ' kills)')
                end,
                KillEnemy = function() kills = kills + 1 end,
                ToBigIntStr = function(number) return number end,
            }")[0];
        // The three zeros in towerKindLevels match the three TowerKind values. serverTime is the
        // current Unix time in whole seconds, cast to int.
        var battleInfo = new BattleInfo
        {
            mapId = 1,
            wave = 1,
            buffs = new List<int>(),
            towerLevels = new List<TowerLevel>(),
            runes = new List<Rune>(),
            techs = new List<Tech>(),
            towerKindLevels = new List<int> { 0, 0, 0 },
            rainbow = new Rainbow(),
            serverTime = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            goldPosition = new Vector3(3, 0, 2),
            rainbowPosition = new Vector3(6, 0, 2),
        };
        agent.CreateBattle(battleInterface, battleInfo);
        agent.battleEvent.PveBestEvent += best => Console.WriteLine("New best: " + best);
        agent.battleEvent.RainbowEvent += killed => Console.WriteLine("Rainbow monster " + (killed ? "killed: bonus won" : "escaped"));
        var paths = agent.GetMapPaths();
        foreach (var path in paths)
        {
            Console.WriteLine("Route: " + string.Join(" ", path.Select(a => BattleFunc.Address2GridPos(a))));
        }

        // Towers on free cells beside the route.
        var towerTypes = new[] { 101, 201, 301, 102, 202, 302 };
        // Each route address becomes a grid cell, and the cells to its left and right become
        // candidates. For example, cell (2,3) yields (1,3) and (3,3). Duplicates are dropped, and
        // a cell is kept only when TryMoveTower with tower id 0 returns 0 for it.
        var cells = paths.SelectMany(p => p).Select(BattleFunc.Address2GridPos)
            .SelectMany(c => new[] { c + new Vector2Int(-1, 0), c + new Vector2Int(1, 0) })
            .Distinct().Where(c => agent.TryMoveTower(0, BattleFunc.GridPos2Address(c), false) == 0).ToList();
        // At most six towers are built, fewer if fewer cells qualify, and tower ids start at 1.
        for (int i = 0; i < towerTypes.Length && i < cells.Count; i++)
        {
            var model = EzPool.Spawn(Config.Instance.GetTowerByType(towerTypes[i]).Model);
            agent.BuildTower(i + 1, towerTypes[i], model, BattleFunc.GridPos2Address(cells[i]));
            Console.WriteLine("Tower " + towerTypes[i] + " built at " + cells[i]);
        }

        // Frames: report where the monsters walk every ten seconds.
        var pool = agent.transform.Find("Pool");
        for (int second = 1; second <= 240; second++)
        {
            PlayerLoop.Frames(30, FrameTime);
            // Reports at seconds 10, 20, …, 240, which is 24 reports in all.
            if (second % 10 == 0)
            {
                // Monsters are grouped by the first entry of their path, and each group prints its
                // count next to that entry.
                var walking = pool.GetComponentsInChildren<UnitView>().Select(v => v.unit).OfType<Monster>().ToList();
                Console.WriteLine(second + "s: " + walking.Count + " monsters walking: " + string.Join(", ",
                    walking.GroupBy(m => m.path.path[0]).Select(g => g.Count() + " from " + g.Key)));
            }
        }

        // A rewarded video on the FreeCrystal spot.
        int crystals = 0;
        // The handler is set before the play call because PlayRewardAd, when the spot is loaded,
        // can report the reward within the same call.
        ads.onRewarded_6 = () =>
        {
            crystals += 50;
            Console.WriteLine("FreeCrystal video watched: +50 crystals, " + crystals + " in all");
        };
        Console.WriteLine("FreeCrystal video loaded: " + ads.isAdLoaded_6);
        ads.PlayRewardAd(AdViewId.Place6_FreeCrystal);
        PlayerLoop.Frame(FrameTime);
    }
}
