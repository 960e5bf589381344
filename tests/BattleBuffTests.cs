/*
 * Checks buffs, their add rules, tints and model effects, and the captain's passives, in battles
 * run by BattleScene. Build takes a tower id, its type and a grid cell; Run advances time in
 * seconds, while PlayerLoop.Frame steps one frame for waits that end on a condition. SkillBuff
 * reads the buff arguments of a skill action from the Config tables, so a test can add by hand the
 * same buff a tower casts. Tint reads the colour the buffs give a unit's material, and Walker
 * spawns one monster on the route starting at (0,0) with spawning paused, so it stays the only
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TDBattle;
using UnityEngine;
using Xunit;

/// <summary>
/// Buffs with their add rules, colours and model effects, and the Focus and Rainbow passives, in
/// a battle started through BattleAgent.
/// </summary>
public class BattleBuffTests
{
    static BuffArgs SkillBuff(int skillId, int action)
    {
        return table.Config.Instance.GetSkillById(skillId).ActiveSkillCfg.skillActions[action].buffArgs;
    }

    static Color Tint(Unit unit)
    {
        return unit.view.GetComponentInChildren<Renderer>().material.GetColor(UnitView._Color);
    }

    static Monster Walker(BattleScene scene, int monsterId)
    {
        // Paused first, so the wave spawner adds no monsters beside this one.
        scene.Agent.PauseSpawnMonster();
        return scene.Battle.actions.SpawnMonster(monsterId, Vector2.zero, scene.Battle.map.paths[Vector2Int.zero]);
    }

    [Fact]
    public void MagePoisonStacksOnEachHitTicksHarderAndTintsTheMonsterUntilItWearsOff()
    {
        using var scene = new BattleScene();
        var boss = BattleFightTests.Dummy(scene, 4, 3, -3);
        scene.Build(1, 301, 2, -3);
        var shown = BattleFightTests.WatchNumbers();
        scene.Run(5);

        // Mage power 8 hits for 8; each half second the poison deals 8 x stacks x 0.2.
        Assert.Equal(new[] { "#1", "#3", "#4" }, shown.Where(s => s != "#8" && s != "#12").Distinct().Take(3));
        Assert.Equal(BattleFunc.ToColor("60FF60FF"), Tint(boss));
        Assert.NotNull(boss.view.transform.Find("_centerPoint/eff_poison"));

        // Selling the mage stops new stacks; after 4 s the poison has run out, so the next 2 s
        // cost no life.
        scene.Agent.SellTower(1);
        scene.Run(4);
        var life = boss.Life;
        scene.Run(2);
        Assert.Equal(life, boss.Life);
        Assert.Equal(Color.white, Tint(boss));
        Assert.Null(boss.view.transform.Find("_centerPoint/eff_poison"));
    }

    [Fact]
    public void SpeedBuffsSlowTheMonsterNormalOnesGiveWayToHigherPriorityAndReplaceRenews()
    {
        using var scene = new BattleScene();
        var slime = Walker(scene, 1);
        var archmage = scene.Build(1, 302, 6, -5);
        var buffs = slime.buffMgr;
        // Slime speed 1.5; buff 7 (Normal, priority 1) -0.2 stacks with its equal.
        buffs.AddBuff(archmage, SkillBuff(1102, 1));
        buffs.AddBuff(archmage, SkillBuff(1102, 1));
        // The stacks multiply: 1.5 x 0.8 x 0.8 = 0.96.
        Assert.Equal(0.96f, slime.spd, 4);
        // Buff 6 (Normal, priority 2) -0.5 joins, after which buff 7 is refused.
        Assert.NotNull(buffs.AddBuff(archmage, SkillBuff(1105, 0)));
        Assert.Null(buffs.AddBuff(archmage, SkillBuff(1102, 1)));
        // 0.96 x 0.5 = 0.48.
        Assert.Equal(0.48f, slime.spd, 4);
        // Buff 2 (Replace) -0.3 counts once however often it lands.
        buffs.AddBuff(archmage, SkillBuff(1104, 1));
        buffs.AddBuff(archmage, SkillBuff(1104, 1));
        // 0.48 x 0.7 = 0.336.
        Assert.Equal(0.336f, slime.spd, 4);
        scene.Battle.Update();
        float moved = slime.moveDist;
        scene.Battle.Update();
        // One update moves the monster by its speed times the frame length.
        Assert.Equal(0.336f * BattleDefine.FrameLen, slime.moveDist - moved, 4);
        // The speed buffs turn the monster blue.
        Assert.Equal(BattleFunc.ToColor("6080FFFF"), Tint(slime));
        // Poison's green (priority 2) joins the blue and stays once the speed buffs end.
        buffs.AddBuff(archmage, SkillBuff(1003, 1));
        Assert.Equal(BattleFunc.ToColor("60FF60FF"), Tint(slime));

        scene.Run(2.5f);
        // After 2.5 s the speed buffs are over and the base 1.5 is back, but the poison's green
        // remains until it ends a second later.
        Assert.Equal(1.5f, slime.spd);
        Assert.Equal(BattleFunc.ToColor("60FF60FF"), Tint(slime));
        scene.Run(1);
        Assert.Equal(Color.white, Tint(slime));
    }

    [Fact]
    public void KnightStunStopsTheMonsterForASecondRestartedByAnotherStunAndItsModelGoesOnDeath()
    {
        using var scene = new BattleScene();
        var boss = Walker(scene, 4);
        var knight = scene.Build(1, 101, 2, -1);
        var anim = boss.view.GetComponent<Animation>();
        // Frame by frame until the knight's attack stuns the boss.
        while (boss.stun == 0)
        {
            PlayerLoop.Frame(BattleScene.FrameTime);
        }
        var pos = boss.Pos;
        Assert.True(anim.IsPlaying("stand"));
        Assert.NotNull(boss.view.transform.Find("_headPoint/eff_stun"));
        // An attack clip queues the return to stand.
        knight.view.PlayAnim("attack");
        Assert.True(knight.view.GetComponent<Animation>().IsPlaying("stand"));

        scene.Run(0.6f);
        // A second stun 0.6 s in restarts the one-second timer: 0.8 s later the boss has not
        // moved, 1.2 s after the restart it is free, running and without its stun effect.
        boss.buffMgr.AddBuff(knight, SkillBuff(1101, 1));
        Assert.Equal(1, boss.stun);
        scene.Run(0.8f);
        Assert.Equal(pos, boss.Pos);
        scene.Run(0.4f);
        Assert.Equal(0, boss.stun);
        Assert.NotEqual(pos, boss.Pos);
        Assert.True(anim.IsPlaying("run"));
        Assert.Null(boss.view.transform.Find("_headPoint/eff_stun"));

        while (boss.stun == 0)
        {
            PlayerLoop.Frame(BattleScene.FrameTime);
        }
        // Dying while stunned takes the stun effect off the model.
        boss.ChangeLife(-boss.Life);
        Assert.Null(boss.view.transform.Find("_headPoint/eff_stun"));
    }

    [Fact]
    public void RageRaisesTheCaptainsAttackPowerForThreeSecondsEveryEight()
    {
        using var scene = new BattleScene();
        scene.Agent.PauseSpawnMonster();
        var captain = scene.Build(1, 202, 4, -1);
        var rates = new List<float>();
        for (int second = 0; second < 10; second++)
        {
            scene.Run(1);
            rates.Add(captain.AttackPowerRate);
            if (second == 1)
            {
                // Power 25 x 1.5, red, with eff_rage on the turning part.
                Assert.Equal(37, (int)captain.AttackPower);
                Assert.Equal(BattleFunc.ToColor("FF6060FF"), Tint(captain));
                Assert.NotNull(captain.view.transform.Find("Character/Rotate/eff_rage"));
            }
        }
        // Sampled at the end of each second: on for seconds 1 to 3, off for 4 to 8, on again from
        // 9, an eight-second cycle with three seconds on.
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 0, 0, 0, 0, 0, 0.5f, 0.5f }, rates);
        scene.Run(3);
        // Three more seconds end the second rage, bringing back power, colour and effect.
        Assert.Equal(25, (int)captain.AttackPower);
        Assert.Equal(Color.white, Tint(captain));
        Assert.Null(captain.view.transform.Find("Character/Rotate/eff_rage"));
    }

    [Fact]
    public void FocusGrowsFromTheSecondAttackOnOneTargetAndEndsWhenTheTargetChanges()
    {
        using var scene = new BattleScene();
        scene.Agent.PauseSpawnMonster();
        var captain = scene.Build(1, 102, 2, -1);
        var powers = new List<int>();
        captain.normalAttack.OnNormalAttackStart += () => powers.Add((int)captain.AttackPower);
        var first = BattleFightTests.Dummy(scene, 4, 3, -1);
        BattleFightTests.Dummy(scene, 4, 3, -2);
        scene.Run(4);
        // Captain power 25, +0.1 a stack of buff 4.
        Assert.Equal(new[] { 25, 27, 30, 32 }, powers);
        Assert.NotNull(captain.view.transform.Find("_footPoint/eff_focus"));

        // Removing the focused monster makes the captain turn to the other, and the stacks start
        // over.
        scene.Battle.actions.DespawnMonster(first, false);
        scene.Run(1.5f);
        Assert.Equal(25, powers.Last());
        Assert.Null(captain.view.transform.Find("_footPoint/eff_focus"));
    }

    [Fact]
    public void ABestOf102UnlocksRainbowTimeAndTheBonusMonsterThenRepaysItsDeathWithTheBallAndACooldown()
    {
        // Unlocked, but with the last bonus at 1000 it is not due for 60 to 119 s, so none spawns
        // in the 6 s run.
        using (var notDue = new BattleScene(s => s.Info.rainbow = new Rainbow { unlocked = true, lastTime = 1000 }))
        {
            notDue.Run(6);
            Assert.InRange(notDue.Info.rainbow.nextTime, 1060, 1119);
            Assert.DoesNotContain(notDue.Battle.monsters, m => ((Monster)m).monsterDef.Id > 50);
        }

        // The spot where the rainbow ball lands once the bonus monster dies.
        using var scene = new BattleScene(s => s.Info.rainbowPosition = new Vector3(6, 0, 2));
        var rainbow = scene.Battle.battleInfo.rainbow;
        scene.Build(1, 101, 2, -1);
        scene.Build(2, 201, 4, -1);
        scene.Build(3, 301, 2, -3);
        int unlockedAt = 0;
        // Records the next rainbow time if the best unlocked it, else the best itself, to show
        // which happened.
        scene.Battle.battleEvent.PveBestEvent += best => unlockedAt = rainbow.unlocked ? rainbow.nextTime : best;
        while (scene.Recorded("maps[1]") == null)
        {
            Assert.False(rainbow.unlocked);
            PlayerLoop.Frame(BattleScene.FrameTime);
        }
        Assert.Equal("1:2", scene.Recorded("maps[1]"));
        // The battle clock here reads 1000 plus realtimeSinceStartup, so the unlock came at the
        // moment the best was recorded.
        Assert.Equal(1000 + (int)Time.realtimeSinceStartup, unlockedAt);

        // The first monster of wave 2, a slime, comes as a bonus monster and locks the next for an hour.
        var bonus = (Monster)scene.Battle.monsters.Single();
        Assert.Contains(bonus.monsterDef.Id, new[] { 56, 57 });
        Assert.Equal(1000 + (int)Time.realtimeSinceStartup + 3600, rainbow.nextTime);

        float landed = 0;
        scene.Battle.battleEvent.RainbowEvent += killed => landed = Time.time;
        while (!bonus.IsDead)
        {
            PlayerLoop.Frame(BattleScene.FrameTime);
        }
        float died = Time.time;
        int now = 1000 + (int)Time.realtimeSinceStartup;
        // The death is stored as the last bonus time, and the next one is drawn 60 to 119 s later.
        Assert.Equal(now, rainbow.lastTime);
        Assert.InRange(rainbow.nextTime - now, 60, 119);
        var ball = scene.Agent.transform.Find("Pool/rainbowball");
        Assert.True(ball.gameObject.activeSelf);
        scene.Run(1.2f);
        // The ball is shown at the death and lands about a second later, then hides at the rainbow
        // position.
        Assert.InRange(landed - died, 0.9f, 1.1f);
        Assert.False(ball.gameObject.activeSelf);
        Assert.True((ball.position - new Vector3(6, 0, 2)).magnitude < 0.01f);
        // The cooldown keeps a further bonus monster from spawning.
        Assert.DoesNotContain(scene.Battle.monsters, m => ((Monster)m).monsterDef.Id > 50);
    }
}
