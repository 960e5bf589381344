/*
 * Table row describing one tower type: merge data, model and icon, skills, combat numbers and
 * unlock data. Battle skill code reads Crit as a crit chance and TargetFlag to choose which
 * monsters the tower may target.
 */
using System;
using System.Collections.Generic;

namespace table {
  public class TowerDefine {
    public int Type;

    public string Name = "";

    public int Kind;

    public int ComposeLevel;

    public List<int> ComposeTarget = new List<int>();

    public int Star;

    public int UpgradeType;

    public int ModelType;

    public string Model = "";

    public string Icon = "";

    public float AttackFix;

    public float Scale;

    public int ShowSkill;

    public List<int> Skill = new List<int>();

    public string SkillInfo = "";

    public string Info = "";

    public float CD;

    public float Range;

    /// <summary>
    /// Compared against a random value in 0..1, so 0.25 means a crit about a quarter of the time.
    /// </summary>
    public float Crit;

    public int DiscoveryType;

    public int Power;

    public int ItemId;

    public List<int> UnlockAward = new List<int>();

    public List<string> Assets = new List<string>();

    public List<string> ModelEffect = new List<string>();

    /// <summary>
    /// ANDed with a monster's Flag when searching for targets; the default 3 matches monsters that
    /// have either of the lowest two bits set.
    /// </summary>
    public int TargetFlag = 3;
  }
}
