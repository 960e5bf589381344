/*
 * Builds the battle's grid map from configuration and keeps one walking route per start cell. Init
 * looks up the level and map definitions and fills MapData. It then creates an empty MapPath for
 * each start cell, and either reuses the route stored in battleInfo when it passes IsPathValid or
 * runs GenNewPath. GenNewPath asks PathFind for routes that avoid the battle's towers, and SetPath
 * loads each route into its MapPath and rebuilds the tile view. Init must run before the other
 * methods, because paths only gets its keys there.
 */
using System.Collections.Generic;
using table;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using TDBattle;
using UnityEngine.UI;

namespace TDBattle
{
    public class Map
    {
        Battle battle;
        public MapData mapData;
        public LevelWorldDefine levelWorldDef;
        AutoTilePath autoTilePath = new AutoTilePath();
        /// <summary>
        /// Keyed by start cell. Keys are created only in Init, so every key SetPath receives must
        /// already be one of mapData.starts.
        /// </summary>
        public Dictionary<Vector2Int, MapPath> paths = new Dictionary<Vector2Int, MapPath>();
        public Map(Battle battle)
        {
            this.battle = battle;
        }
        public void Init(int mapId)
        {
            levelWorldDef = Config.Instance.GetLevelWorldById(mapId);
            var mapDef = Config.Instance.GetLevelWorldMapById(levelWorldDef.MapId);
            mapData = new MapData(mapDef.MapStr, mapDef.SizeX, mapDef.SizeY);
            // Clearing first lets Init run again for another level without Add throwing on a start
            // cell that was already a key.
            paths.Clear();
            foreach (var sp in mapData.starts)
            {
                paths.Add(sp, new MapPath());
            }
            var path = battle.battleInfo.GetPath();
            if (!IsPathValid(path))
            {
                GenNewPath();
            }
            else
            {
                SetPath(path);
            }
        }

        /// <summary>
        /// A stored route set is accepted only if it has one route per start cell, each route
        /// beginning on a start cell and ending on the end cell. The cells in between are not
        /// checked.
        /// </summary>
        private bool IsPathValid(Dictionary<Vector2Int, List<Vector2Int>> paths)
        {
            if (paths == null)
                return false;
            if (paths.Count != mapData.starts.Count)
                return false;
            foreach(var path in paths.Values)
            {
                if (!mapData.starts.Contains(path[0]))
                    return false;
                if (mapData.end != path[path.Count - 1])
                    return false;
            }
            return true;
        }

        public void GenNewPath()
        {
            var pathFind = new PathFind();
            var pathDict = pathFind.Find(mapData, battle.GetTowerData());
            // A null result means at least one start cannot reach the end around the towers, so
            // the search is repeated with no obstacles at all.
            if (pathDict == null)
                pathDict = pathFind.Find(mapData, new Dictionary<Vector2Int, bool>());
            SetPath(pathDict);            
        }

        
        public void SetPath(Dictionary<Vector2Int,List<Vector2Int>> pathDict)
        {
            foreach(var kv in pathDict)
            {
                // The indexer throws if a key is not already in paths, so every route must be
                // keyed by a start cell from Init.
                paths[kv.Key].SetPath(kv.Value);
            }
            autoTilePath.GenPathView(paths.Values, battle.poolRoot, levelWorldDef.Style);
            PrintPath();
        }
        public void PrintPath()
        {
            foreach(var mapPath in paths.Values)
            {
                string str = "";
                foreach (var grid in mapPath.path)
                {
                    str += string.Format("[{0},{1}]-->", grid.x, grid.y);
                }
            }

        }

        /// <summary>
        /// True when the cell lies on any start's route, found through each MapPath's cell-to-index
        /// map.
        /// </summary>
        public bool IsOnPath(Vector2Int vector2Int)
        {
            foreach (var mapPath in paths.Values)
            {
                if (mapPath.pathIndexMap.ContainsKey(vector2Int))
                    return true;
            }
            return false;
        }
    }
}
