/*
 * Plain data handed from the game layer into a battle. BattleInfo is a struct, but Battle keeps it
 * in a field and BattleAgent edits that field in place. Its lists and Rainbow are reference types,
 * so a copied BattleInfo still shares them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    public class TowerLevel
    {
        public int towerType;
        public int towerLevel;
    }
    public class Rune
    {
        public int id;
        public int count;
    }
    public class Tech
    {
        public int type;
        public int level;
    }
    public class Rainbow
    {
        public bool unlocked;
        public int lastTime;
        public int nextTime;
    }


    public struct BattleInfo
    {
        public int mapId;
        public int wave;
        public int best;
        public List<int> buffs;
        public List<TowerLevel> towerLevels;
        public List<Rune> runes;
        public List<Tech> techs;
        public List<List<int>> paths;
        public List<int> towerKindLevels;
        public Rainbow rainbow;
        public int serverTime;
        public Vector3 goldPosition;//飞金币的起始位置
        public Vector3 rainbowPosition;// 飞彩虹的起始位置
        public bool powerSave;
        /// <summary>
        /// Types with no saved entry count as level 1.
        /// </summary>
        public int GetTowerLevel(int towerType)
        {
            foreach (var item in towerLevels)
            {
                if (item.towerType == towerType)
                {
                    return item.towerLevel;
                }
            }
            return 1;
        }
        /// <summary>
        /// Updates the first entry for the type, or appends a new one if none exists.
        /// </summary>
        public void TowerLevelUp(int towerType, int level)
        {
            foreach (var item in towerLevels)
            {
                if (item.towerType == towerType)
                {
                    item.towerLevel = level;
                    return;
                }
            }
            towerLevels.Add(new TowerLevel() { towerLevel = level, towerType = towerType });
        }
        /// <summary>
        /// Turns the saved address lists back into grid paths keyed by their first cell. Null
        /// paths, as set on a map change, give null, and two paths starting on the same cell make
        /// Add throw.
        /// </summary>
        public Dictionary<Vector2Int, List<Vector2Int>> GetPath()
        {
            if (null == paths)
            {
                return null;
            }
            Dictionary<Vector2Int, List<Vector2Int>> result = new Dictionary<Vector2Int, List<Vector2Int>>();
            foreach (var item in paths)
            {
                List<Vector2Int> subPath = new List<Vector2Int>();
                foreach (var address in item)
                {
                    subPath.Add(BattleFunc.Address2GridPos(address));
                }
                result.Add(subPath[0], subPath);
            }
            return result;
        }
    }


}
