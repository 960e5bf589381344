using System;
using System.Collections.Generic;
using System.Linq;
using TDBattle;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Towers fighting in a battle started through BattleAgent: targets, triggers, bullets, damage,
/// crits, damage numbers, health bars, gold, kills, coin flights, and what raises attack power.
/// </summary>
public class BattleFightTests
{
    /// <summary>
    /// Pauses the waves and spawns a monster on the cell, held there as if stunned.
    /// </summary>
    internal static Monster Dummy(BattleScene scene, int monsterId, int x, int y)
    {
        scene.Agent.PauseSpawnMonster();
        var monster = scene.Battle.actions.SpawnMonster(monsterId, new Vector2(x, y), scene.Battle.map.paths.Values.First());
        monster.stun++;
        return monster;
    }

    /// <summary>
    /// Records every damage number the battle asks Lua to format.
    /// </summary>
    internal static List<string> WatchNumbers()
    {
        var shown = new List<string>();
        var format = BattleAgent.luaToBigIntStr;
        BattleAgent.luaToBigIntStr = n => { shown.Add(format(n)); return shown.Last(); };
        return shown;
    }

    [Fact]
    public void TowersTargetByRangeAndFlagAndFireEveryBulletKindOnTheirTriggers()
    {
        // Wave 10 monsters have five times their life.
        using var scene = new BattleScene(s => s.Info.wave = 10);
        var bat = Dummy(scene, 2, 3, -3);
        foreach (var cell in new[] { (3, -2), (3, -3), (3, -4), (1, -3) })
        {
            Dummy(scene, 4, cell.Item1, cell.Item2);
        }
        var far = Dummy(scene, 4, 0, 0);
        var casts = new List<(int skill, float time)>();
        var hits = new List<(int skill, Bullet bullet, int jump, Unit target)>();
        foreach (var tower in new[] { scene.Build(1, 101, 2, -3), scene.Build(2, 201, 4, -3), scene.Build(3, 302, 2, -5) })
        {
            for (int i = 0; i < tower.activeSkills.Count; i++)
            {
                int id = tower.towerDef.Skill[i];
                tower.activeSkills[i].OnActionStart += () => casts.Add((id, Time.time));
                tower.activeSkills[i].OnBulletHit += (bullet, targets, jump) => hits.AddRange(targets.Select(t => (id, bullet, jump, t)));
            }
        }
        scene.Run(20);

        // The knight (TargetFlag 1) passes over the bat (Flag 2) that others hit; nothing is out of range.
        Assert.DoesNotContain(hits, h => h.target == bat && h.skill % 100 == 1);
        Assert.Contains(hits, h => h.target == bat);
        Assert.DoesNotContain(hits, h => h.target == far);
        Assert.Equal(far.MaxLife, far.Life);

        // Empty (knight), Trace (archer and mage attacks), Linear flying through more than one
        // monster, Spring jumping from monster to monster.
        Assert.Equal(new[] { "EmptyBullet", "LinearBullet", "SpringBullet", "TraceBullet" },
            hits.Select(h => h.bullet.GetType().Name).Distinct().OrderBy(n => n));
        Assert.All(hits.Where(h => h.skill == 1002 || h.skill == 1003), h => Assert.IsType<TraceBullet>(h.bullet));
        Assert.Contains(hits.Where(h => h.skill == 1102).GroupBy(h => h.bullet), g => g.Count() > 1);
        var chain = hits.Where(h => h.skill == 1104).Take(4).ToList();
        Assert.Equal(new[] { 0, 1, 2, 3 }, chain.Select(h => h.jump));
        Assert.Equal(4, chain.Select(h => h.target).Distinct().Count());

        // Cd: a second apart; AttackCount: after every third normal attack; Random: some rolls fail.
        var knight = casts.Where(c => c.skill % 100 == 1).ToList();
        Assert.StartsWith("nnnSnnnSnnnS", string.Concat(knight.Select(c => c.skill == 1101 ? "S" : "n")));
        var attacks = knight.Where(c => c.skill == 1001).Select(c => c.time).ToList();
        Assert.All(attacks.Skip(1).Zip(attacks), p => Assert.True(p.First - p.Second > 0.99f));
        var volleys = casts.Where(c => c.skill == 1102).Select(c => c.time).ToList();
        var gaps = volleys.Skip(1).Zip(volleys, (a, b) => a - b).ToList();
        Assert.All(gaps, g => Assert.True(g > 1.99f));
        Assert.Contains(gaps, g => g > 4);
        Assert.Empty(scene.Errors);
    }

    [Fact]
    public void HitsShowTheirDamageAndCritsMultiplyByCritValuePlusTheRuneBonusWhilePowerSaveHidesNumbers()
    {
        using var scene = new BattleScene(s => s.Info.runes.Add(new Rune { id = 14, count = 1 }));
        var boss = Dummy(scene, 4, 3, -1);
        scene.Build(1, 101, 2, -1);
        var shown = WatchNumbers();
        var looks = new Dictionary<string, (Color color, float scale)>();
        for (int frame = 0; frame < 600; frame++)
        {
            PlayerLoop.Frame(BattleScene.FrameTime);
            foreach (var number in scene.Agent.GetComponentsInChildren<BloodNum>())
            {
                var label = number.GetComponentInChildren<Text>();
                looks[label.text] = (label.color, number.transform.localScale.x);
            }
        }

        // Knight power 10: attacks deal 10, the stun skill twice that; crits x(1.5 + 0.2) in red.
        Assert.Equal(boss.MaxLife - boss.Life, shown.Sum(s => int.Parse(s.TrimStart('#'))));
        Assert.Subset(new HashSet<string> { "#10", "#17", "#20", "#34" }, shown.ToHashSet());
        Assert.Contains(shown, s => s == "#17" || s == "#34");
        foreach (var look in looks)
        {
            bool crit = look.Key == "#17" || look.Key == "#34";
            Assert.Equal(crit ? (Color.red, 1.5f) : (Color.white, 1f), look.Value);
        }

        scene.Agent.PowerSave(true);
        var life = boss.Life;
        int count = shown.Count;
        scene.Run(3);
        Assert.True(boss.Life < life);
        Assert.Equal(count, shown.Count);
    }

    [Fact]
    public void KillsPayGoldAtTheRuneRateAndDoubleGoldReportTheKillAndFlyCoinsHome()
    {
        using var scene = new BattleScene(s =>
        {
            s.Info.runes.Add(new Rune { id = 3, count = 5 });
            s.Info.goldPosition = new Vector3(3, 0, 2);
        });
        scene.Build(1, 101, 2, -1);
        var pool = scene.Agent.transform.Find("Pool");
        Monster first = null;
        scene.Battle.battleEvent.KillEnemyEvent += () => first ??= scene.Battle.monsters.Cast<Monster>().First(m => m.IsDead);
        while (first == null)
        {
            var hurt = scene.Battle.monsters.Cast<Monster>().FirstOrDefault(m => m.Life < m.MaxLife);
            if (hurt != null && hurt.Life > 0)
            {
                // The green bar shows the life left.
                Assert.True(hurt.bloodBar.gameObject.activeSelf);
                Assert.Equal((float)hurt.Life / (float)hurt.MaxLife, hurt.bloodBar.mBloodgreen.transform.localScale.x, 4);
            }
            PlayerLoop.Frame(BattleScene.FrameTime);
        }

        // Slime gold 2 at rune rate 5 x 0.1; its bar hidden and its model back in the pool.
        Assert.Equal("1", scene.Recorded("kills").ToString());
        Assert.Equal("3", scene.Recorded("golds[1]"));
        Assert.False(first.bloodBar.gameObject.activeSelf);
        Assert.False(first.view.gameObject.activeSelf);

        // Two coins (its table gold) rise over the monster and land at goldPosition, then despawn.
        Func<List<Transform>> coins = () => pool.GetComponentsInChildren<Transform>(true)
            .Where(t => t.name.StartsWith("gold") && t.gameObject.activeSelf).ToList();
        scene.Run(0.55f);
        Assert.Equal(2, coins().Count);
        Assert.All(coins(), c => Assert.Equal(12, c.position.y, 3));
        scene.Run(1);
        Assert.Empty(coins());
        var landed = pool.GetComponentsInChildren<Transform>(true).Where(t => t.name.StartsWith("gold")).ToList();
        Assert.Equal(2, landed.Count);
        Assert.All(landed, c => Assert.True((c.position - new Vector3(3, 12, 2)).magnitude < 0.01f));

        scene.Agent.DoubleGold(true);
        scene.Run(8);
        Assert.Equal("6", scene.Recorded("golds[#golds]"));
        Assert.Equal(scene.Recorded("#golds"), scene.Recorded("kills"));
    }

    [Fact]
    public void LevelsKindAdditionsRunesAndTechsRaiseTheAttackPowerOfTheirTowers()
    {
        using var scene = new BattleScene();
        scene.Agent.PauseSpawnMonster();
        var knight = scene.Build(1, 101, 2, -1);
        var archer = scene.Build(2, 201, 4, -1);
        var powers = new List<int>();
        Action<Action> apply = change =>
        {
            change();
            scene.Battle.Update();
            powers.Add((int)knight.AttackPower);
        };
        apply(() => { });
        // Level 3: 22 x 1.1 (TowerAdditionLevel); kind 1 level 2: x 1.1; rune 10 x2: x 1.1; tech 10 level 10: x 1.2.
        apply(() => scene.Agent.TowerLevelUp(1, 3));
        apply(() => scene.Agent.TowerKindAddition(1, 2));
        apply(() => scene.Agent.GetRune(new Rune { id = 10, count = 2 }));
        apply(() => scene.Agent.GetTech(new Tech { type = 10, level = 10 }));
        Assert.Equal(new[] { 10, 24, 26, 29, 35 }, powers);
        Assert.Equal(10, (int)archer.AttackPower);
        Assert.Equal(35, (int)scene.Build(3, 101, 2, -3).AttackPower);
    }
}
