using System;
using System.Collections.Generic;
using System.Reflection;
using TDBattle;
using UnityEngine;
using XLua;

/// <summary>
/// A battle started through BattleAgent as the game's scripts start it: the scene with its Pool
/// child, the battle's pools pre-loaded by label, a battle interface written in Lua that records
/// what it is told, and a new player's data on map 1, wave 1.
/// </summary>
public sealed class BattleScene : IDisposable
{
    public const float FrameTime = 1f / 30;
    public readonly LuaEnv Lua = new LuaEnv();
    public readonly BattleAgent Agent;
    public readonly List<string> Errors = new List<string>();
    public BattleInfo Info;

    public BattleScene(Action<BattleScene> prepare = null)
    {
        PlayerLoop.Reset();
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += OnLog;
        new EzPool();
        TDBattle.Util.LoadGameObjectsAsync("battle").Completed += handle =>
        {
            foreach (var prefab in handle.Result)
            {
                EzPool.AddPool(new PoolInfo(prefab.name, prefab, 0, false));
            }
        };
        PlayerLoop.Frame(FrameTime);
        Agent = new GameObject("BattleAgent").AddComponent<BattleAgent>();
        new GameObject("Pool").transform.SetParent(Agent.transform);
        Info = new BattleInfo
        {
            mapId = 1,
            wave = 1,
            buffs = new List<int>(),
            towerLevels = new List<TowerLevel>(),
            runes = new List<Rune>(),
            techs = new List<Tech>(),
            towerKindLevels = new List<int> { 0, 0, 0 },
            rainbow = new Rainbow(),
            serverTime = 1000,
        };
        prepare?.Invoke(this);
        var battleInterface = (LuaTable)Lua.DoString(@"
            golds, maps, kills = {}, {}, 0
            return {
                AddGold = function(gold) golds[#golds + 1] = gold end,
                UpdateMap = function(mapId, wave) maps[#maps + 1] = mapId .. ':' .. wave end,
                KillEnemy = function() kills = kills + 1 end,
                ToBigIntStr = function(number) return '#' .. number end,
            }")[0];
        Agent.CreateBattle(battleInterface, Info);
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            Errors.Add(condition);
        }
    }

    public Battle Battle
    {
        get { return (Battle)typeof(BattleAgent).GetField("battle", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Agent); }
    }

    /// <summary>
    /// Evaluates a Lua expression over what the battle interface recorded, e.g. "kills" or
    /// "table.concat(maps, ',')".
    /// </summary>
    public object Recorded(string expression)
    {
        return Lua.DoString("return " + expression)[0];
    }

    public void Run(float seconds)
    {
        PlayerLoop.Frames((int)Math.Round(seconds / FrameTime), FrameTime);
    }

    /// <summary>
    /// Builds a tower of the type on the cell with its table model, as the scripts do; it joins
    /// the battle on the next tick.
    /// </summary>
    public Tower Build(int towerId, int towerType, int x, int y)
    {
        var model = EzPool.Spawn(table.Config.Instance.GetTowerByType(towerType).Model);
        Agent.BuildTower(towerId, towerType, model, BattleFunc.GridPos2Address(new Vector2Int(x, y)));
        Battle.Update();
        return Battle.GetTower(new Vector2Int(x, y));
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        PlayerLoop.Reset();
        Lua.Dispose();
    }
}
