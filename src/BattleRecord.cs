using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's commands to the battle, queued by BattleAgent and applied (then cleared) by
/// Battle at one point of its tick.
/// </summary>
public class BattleRecord
{
    /// <summary>
    /// What a command does; the order is the one its XLua wrap registers.
    /// </summary>
    public enum RecordType
    {
        KillAllMonsters,
        WakeTower,
        SleepTower,
        MoveTower,
        SellTower,
        BuildTower,
        ChangeProperty
    }

    /// <summary>
    /// One command: its type, its integer arguments (tower id, type, address...) and, for a build,
    /// the tower's view.
    /// </summary>
    public class OneRecord
    {
        public RecordType type;
        public int[] args;
        public GameObject go;
    }

    public List<OneRecord> records = new List<OneRecord>();

    /// <summary>
    /// Queues a command for the next tick.
    /// </summary>
    public void Record(OneRecord record)
    {
        records.Add(record);
    }
}
