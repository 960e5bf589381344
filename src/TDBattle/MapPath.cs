/*
 * Holds one route as an ordered list of grid cells, plus a map from each cell to its position in
 * that list, and answers where a unit or position lies along the route. SetPath must be called
 * first: it resets the Way, whose Way1 list supplies the corner points, and rebuilds pathIndexMap.
 * Corner queries compare the route index of the unit with the route index of each corner. A
 * position off the route is snapped to the nearest route cell by squared grid distance.
 */
using System.Collections.Generic;
using table;
using UnityEngine;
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
    public class MapPath
    {
        public List<Vector2Int> path;
        /// <summary>
        /// pathIndexMap.Add throws on a repeated cell, so a route must visit each cell only once.
        /// </summary>
        public void SetPath(List<Vector2Int> grids)
        {
            way.ResetPath(grids);
            path = grids;
            pathIndexMap.Clear();
            for (int i = 0; i < grids.Count; i++)
            {
                pathIndexMap.Add(grids[i], i);
            }
            
        }
        //寻找上一个拐角
        public int GetPrevCorner(Unit unit, List<Vector2> wayPoint)
        {
            // Returns the last corner in wayPoint whose route index is below the unit's, or 0 when
            // no corner lies behind it. With the unit at index 6 and corners at indices 0, 4 and
            // 9, the result is 1.
            int pathIndex = InPathIndex(unit);
            for (int i = wayPoint.Count - 1; i >= 0; i--)
            {
                int cornerIndex = InPathIndex(wayPoint[i]);
                if (pathIndex > cornerIndex)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// Same backward search, but against way.Way1 and for a raw position instead of a unit.
        /// </summary>
        public int GetPrevCorner(Vector2 pos)
        {
            int pathIndex = InPathIndex(pos);
            for (int i = way.Way1.Count - 1; i >= 0; i--)
            {
                int cornerIndex = InPathIndex(way.Way1[i]);
                if (pathIndex > cornerIndex)
                {
                    return i;
                }
            }
            return 0;
        }
        /// <summary>
        /// True when the unit's route index equals the route index of some corner in Way1.
        /// </summary>
        public bool IsOnCorner(Unit unit)
        {
            int pathIndex = InPathIndex(unit);
            for (int i = 0; i < way.Way1.Count; i++)
            {
                int cornerIndex = InPathIndex(way.Way1[i]);
                if (pathIndex == cornerIndex)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first corner whose route index is ahead of the unit's, or the last corner
        /// when none is ahead. With corners at 0, 4 and 9, a unit at 6 and a unit at 9 both get 2.
        /// </summary>
        public int GetNextCorner(Unit unit)
        {
            int pathIndex = InPathIndex(unit);
            for (int i = 0; i < way.Way1.Count; i++)
            {
                int cornerIndex = InPathIndex(way.Way1[i]);
                if (pathIndex < cornerIndex)
                {
                    return i;
                }
            }
            return way.Way1.Count - 1;
        }
        /// <summary>
        /// The grid cell's own index is used when the cell is on the route; otherwise the index of
        /// the nearest route cell is used.
        /// </summary>
        public int InPathIndex(Vector2 pos)
        {
            var grid = BattleFunc.GetGridPos(pos);
            if (pathIndexMap.ContainsKey(grid))
                return pathIndexMap[grid];
            return pathIndexMap[GetNearestPath(pos)];
        }
        public int InPathIndex(Unit unit)
        {
            var pos = BattleFunc.ToVector2(unit.Pos);
            return InPathIndex(pos);
        }

        public Vector2Int GetNearestPath(Unit unit)
        {
            var pos = BattleFunc.ToVector2(unit.Pos);
            return GetNearestPath(pos);
        }

        public Vector2Int GetNearestPath(Vector2 pos)
        {
            Vector2Int grid = BattleFunc.GetGridPos(pos);
            if (path.Count == 0)
                return grid;
            // Scanning from the end with <= means that on a tie the earliest route cell wins. From
            // grid (1,0) with a route of (0,0) then (2,0), both are at distance 1, and (0,0) is
            // returned.
            int min_dist = int.MaxValue;
            Vector2Int min_grid =  path[0]; ;
            for (int i = path.Count - 1; i >= 0; i--)
            {
                int dist = (grid.x - path[i].x) * (grid.x - path[i].x) + (grid.y - path[i].y) * (grid.y - path[i].y);
                if (dist <= min_dist)
                {
                    min_dist = dist;
                    min_grid = path[i];
                }
            }
            return min_grid;
        }

        public Way way = new Way();
        public Dictionary<Vector2Int,int> pathIndexMap = new Dictionary<Vector2Int,int>();
    }
}
