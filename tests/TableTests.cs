/*
 * Tests the game's table config: row lookups by id or type with a fallback when a row is missing,
 * skill configs whose Variable fields all share the config's blackboard, and table errors that
 * reach the Unity console. The Logs helper captures every message raised through
 * Application.logMessageReceived while one action runs. Each assertion on logs therefore sees only
 * what that action logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using DrareRia.Package;
using table;
using TDBattle;
using UnityEngine;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Runs the action and returns what it logged through Debug.
    /// </summary>
    static List<(string text, LogType type)> Logs(Action action)
    {
        var logs = new List<(string, LogType)>();
        Application.LogCallback onLog = (text, stack, type) => logs.Add((text, type));
        Application.logMessageReceived += onLog;
        try
        {
            action();
        }
        finally
        {
            // Unsubscribing in finally keeps the handler from outliving the call even when the
            // action throws, so later tests never collect stray messages.
            Application.logMessageReceived -= onLog;
        }
        return logs;
    }

    [Fact]
    public void GettersFindRowsOrGiveTheDefault()
    {
        var config = Config.Instance;
        Assert.Equal("m_rainbow", config.GetMonsterById(56).Model);
        var fallback = new MonsterDefine();
        // For a missing id, the caller's own fallback object comes back, not a copy.
        Assert.Same(fallback, config.GetMonsterById(999, fallback));
        // Without a fallback, a missing skill id yields null.
        Assert.Null(config.GetSkillById(999));
        Assert.Equal(new List<int> { 201, 202 }, config.GetTowerTypeList(2));
        Assert.Equal(new List<BigInteger> { 10, 25, 60, 150 }, config.GetTowerUpgradeByLevel(1).MLevels);
    }

    /// <summary>
    /// Holds nothing but an array of BuffAttr, to show that binding a blackboard reaches Variables
    /// inside array elements.
    /// </summary>
    class ArrayCfg
    {
        public BuffAttr[] buffAttrs;
    }

    [Fact]
    public void SkillConfigsLoadWithVariablesOnTheirBlackboard()
    {
        var active = Config.Instance.GetSkillById(1102).ActiveSkillCfg;
        Assert.Equal(SkillTriggleType.Random, active.skillTriggleType);
        Assert.Equal(2f, active.cd.GetFloatValue());
        Assert.Equal(50, active.randomRate.GetIntValue());
        Assert.Equal(3, active.targetFinder.findArgs.count.GetIntValue());
        Assert.Equal(0.6f, active.skillActions[0].damageWithRateArgs.rate.GetFloatValue());
        var slow = active.skillActions[1].buffArgs;
        Assert.Equal(-0.2f, slow.buffAttrs[0].value.GetFloatValue());
        var variables = new[] { active.cd, active.randomRate, active.targetFinder.findArgs.range, slow.duration };
        // Variables at the top level, inside finder args and inside buff args all point at the
        // same blackboard instance as their skill config.
        Assert.All(variables, v => Assert.Same(active.blackboard, v.BlackboardV));
        // An array field is walked by its element type.
        var arrayCfg = new ArrayCfg { buffAttrs = new[] { new BuffAttr { value = new Variable() } } };
        // The CacheType result for ArrayCfg and Variable is what SetVariableBlackboard walks; the
        // element's Variable must pick up the blackboard afterwards.
        Util.SetVariableBlackboard(arrayCfg, Util.CacheType(typeof(ArrayCfg), typeof(Variable)), active.blackboard);
        Assert.Same(active.blackboard, arrayCfg.buffAttrs[0].value.BlackboardV);

        var passive = Config.Instance.GetSkillById(2001).PassiveSkillCfg;
        Assert.Equal(SkillActionType.Focus, passive.skillActions[0].actionType);
        Assert.Equal(3, passive.skillActions[0].buffArgs.duration.GetIntValue());

        // Skill 2002 is not an active skill, so asking for its ActiveSkillCfg gives null and
        // exactly one error with this exact text.
        ActiveSkillCfg wrongKind = null;
        var logs = Logs(() => wrongKind = Config.Instance.GetSkillById(2002).ActiveSkillCfg);
        Assert.Null(wrongKind);
        Assert.Equal(("cfg extension is wrongskill/2002.pbi", LogType.Error), logs.Single());
    }

    [Fact]
    public void TableLogReachesTheConsoleThroughDebuggerTarget()
    {
        // Registering a DebuggerTarget on the shared table logger is what routes table errors into
        // Debug for the load below.
        Config.TableLogger.AddTarget(new DebuggerTarget());
        Config config = null;
        // Two Tower rows share Type 7: the load logs one duplicate-key error and keeps the first
        // row, "a".
        var logs = Logs(() => config = Config.Load("{\"Tower\": [{\"Type\": 7, \"Name\": \"a\"}, {\"Type\": 7, \"Name\": \"b\"}]}"));
        Assert.Equal(("[Error] Tower.Type: duplicate key 7", LogType.Error), logs.Single());
        Assert.Equal("a", config.GetTowerByType(7).Name);

        var target = new DebuggerTarget();
        logs = Logs(() =>
        {
            target.WriteLog(tabtoy.LogLevel.Debug, "d");
            target.WriteLog(tabtoy.LogLevel.Info, "i");
            target.WriteLog(tabtoy.LogLevel.Warning, "w");
        });
        // Debug, Info and Warning all arrive as LogType.Log, each prefixed with its level in
        // brackets.
        Assert.Equal(new[] { ("[Debug] d", LogType.Log), ("[Info] i", LogType.Log), ("[Warning] w", LogType.Log) }, logs);

        // Passing false gives null for a missing file, while the default form of the same call
        // logs exactly one message, an error.
        Assert.Null(PackageLoader.ResolvePath("table/None.json", false));
        Assert.Equal(LogType.Error, Logs(() => PackageLoader.ResolvePath("table/None.json")).Single().type);
    }
}
