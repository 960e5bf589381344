/*
 * A* search over a MapData grid from a start cell to the end cell, moving in four directions. A
 * cell is walkable when its brush is Path or End and no tower stands on it. A step costs 10 going
 * straight and 15 when it turns, so routes with fewer corners win. The heuristic is Manhattan
 * distance times 10. The multi-start Find returns one start-to-end route per start, or null as
 * soon as any start cannot reach the end.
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
    public class PathFind
    {
        /// <summary>
        /// Search node. g is the cost from the start and stays int.MaxValue until the node is
        /// reached. h is the cached heuristic and is -1 until computed. f is g + h, and parent is
        /// the previous node on the best route known so far. Equality compares only coordinates.
        /// </summary>
        private class Point : IEquatable<Point>
        {
            public int x;
            public int y;
            public int g;
            public int h;
            public int f;
            public Point parent;

            public Point(int x, int y)
            {
                this.x = x;
                this.y = y;
                this.g = int.MaxValue;
                this.h = -1;
                this.f = -1;
                this.parent = null;
            }

            public bool Equals(Point other)
            {
                if (other == null)
                    return false;
                return this.x == other.x && this.y == other.y;
            }

            public override string ToString()
            {
                return string.Format("x:{0} y:{1} g:{2} h:{3} f:{4}", this.x, this.y, this.g, this.h, this.f);
            }
        }
        /// <summary>
        /// Follows parent links back from the end node and reverses the result, so the list runs
        /// from start to end inclusive.
        /// </summary>
        private List<Vector2Int> GenPath(Point pt)
        {
            List<Vector2Int> newPath = new List<Vector2Int>();
            while (pt != null)
            {
                newPath.Add(new Vector2Int(pt.x, pt.y));
                pt = pt.parent;
            }
            newPath.Reverse();
            return newPath;
        }
        /// <summary>
        /// Linear scan that needs a non-empty list. Only a strictly smaller f replaces the current
        /// pick, so on ties the earlier entry wins.
        /// </summary>
        private Point MinPoint(List<Point> pointList)
        {
            Point ret = pointList[0];
            for (int i = 1; i < pointList.Count; ++i)
            {
                if (pointList[i].f < ret.f)
                {
                    ret = pointList[i];
                }
            }
            return ret;
        }
        /// <summary>
        /// Going from (0,0) to (3,-2) gives (3 + 2) × 10 = 50.
        /// </summary>
        private int Heuristic(Point pt, Point end)
        {
            return (Math.Abs(end.x - pt.x) + Math.Abs(end.y - pt.y)) * 10;
        }

        /// <summary>
        /// The first move out of the start has no previous direction and costs 10. Each later move
        /// costs 15 when its direction differs from the move that reached from, so right-then-down
        /// charges 15 for the down step.
        /// </summary>
        private int GValue(Point from, Point neighbor)
        {
            if (from.parent == null)
                return 10;
            var fromParentPt = from.parent;
            var dir1 = BattleFunc.GetDir(new Vector2Int(fromParentPt.x, fromParentPt.y), new Vector2Int(from.x, from.y));
            var dir2 = BattleFunc.GetDir(new Vector2Int(from.x, from.y), new Vector2Int(neighbor.x, neighbor.y));
            if (dir1 != dir2)
                return 15;
            else
                return 10;
        }

        private List<Point> GetNeighbors(Point pt)
        {
            List<Point> list = new List<Point>();
            // Offset pairs: (-1,0), (1,0), (0,-1), (0,1).
            List<int> dir = new List<int> { -1, 0, 1, 0, 0, -1, 0, 1 };
            for (int i = 0; i < 4; ++i)
            {
                list.Add(new Point(pt.x + dir[i * 2], pt.y + dir[i * 2 + 1]));
            }
            return list;
        }

        private bool IsOutOfRange(Point pt, MapData mapData)
        {
            return !mapData.mapGrids.ContainsKey(new Vector2Int(pt.x, pt.y));
        }

        /// <summary>
        /// The cell must exist in mapGrids or the indexer throws. Start cells are not walkable, so
        /// a route never passes through another start.
        /// </summary>
        private bool CanReach(Point pt, MapData mapData, Dictionary<Vector2Int, bool> towerData)
        {
            var vector2Int = new Vector2Int(pt.x, pt.y);
            var mapGrid = mapData.mapGrids[vector2Int];
            //障碍物
            if (towerData.ContainsKey(vector2Int))
                return false;
            return mapGrid.brush == Brush.Path || mapGrid.brush == Brush.End;
        }

        private bool IsInList(Point pt, List<Point> list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                if (list[i].x == pt.x && list[i].y == pt.y)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Matches by reference, so exactly the node that MinPoint chose is removed, not some other
        /// node with the same coordinates.
        /// </summary>
        private void RemovePointFromList(Point pt, List<Point> list)
        {
            for(int i = 0; i < list.Count; ++i)
            {
                if (list[i] == pt)
                {
                    list.RemoveAt(i);
                    return;
                }
            }
        }
        //从多个起点寻路，得到多条路径(返回null表示无法寻路)
        public Dictionary<Vector2Int,List<Vector2Int>> Find(MapData mapData, Dictionary<Vector2Int, bool> towerData)
        {
            var paths = new Dictionary<Vector2Int, List<Vector2Int>>();
            foreach (var sp in mapData.starts)
            {
                var path = Find(mapData, towerData, sp);
                if (path == null)
                    return null;
                paths.Add(sp, path);
            }
            return paths;
        }
        /// <summary>
        /// The start cell is only the seed node and need not be walkable. Returns null when the
        /// open list empties without reaching the end.
        /// </summary>
        public List<Vector2Int> Find(MapData mapData, Dictionary<Vector2Int, bool> towerData, Vector2Int sp)
        {
            List<Point> openList = new List<Point>();
            List<Point> closeList = new List<Point>();

            //起点加入开始列表
            Point spPoint = new Point(sp.x, sp.y);
            spPoint.g = 0;

            Point ePoint = new Point(mapData.end.x, mapData.end.y);
            openList.Add(spPoint);
            while (openList.Count > 0)
            {

                Point pt = MinPoint(openList);//开始列表中取出F值最小的节点
                // The goal test runs when the end is taken from the open list, not when it is
                // first seen as a neighbor.
                if (pt.Equals(ePoint))
                {
                    //找到路径，生成路径，返回
                    return GenPath(pt);
                }

                //寻路
                RemovePointFromList(pt, openList);//从开始列表中删除
                closeList.Add(pt);//加入关闭列表中

                //搜索当前点的周围
                List<Point> neighborPoints = GetNeighbors(pt);

                foreach (Point neighbor in neighborPoints)
                {
                    // The || short-circuit checks IsOutOfRange first, so CanReach never indexes a
                    // missing cell.
                    if (IsOutOfRange(neighbor, mapData) || !CanReach(neighbor, mapData, towerData) || IsInList(neighbor, closeList))
                    {
                        continue;
                    }

                    // A cell already open is updated on its stored node, not on this new copy.
                    Point node = openList.Find(neighbor.Equals);
                    if (node == null)
                    {
                        node = neighbor;
                        openList.Add(node);
                    }

                    // The turn cost depends on pt's parent, so the same cell can cost different
                    // amounts through different parents. A closed node is never reopened.
                    int stepCost = GValue(pt, node);

                    // A new node starts with g = int.MaxValue, so its first visit always sets its
                    // parent and cost.
                    if (node.g > pt.g + stepCost)
                    {
                        node.parent = pt;
                        node.g = pt.g + stepCost;
                        // h is computed once per node and then reused.
                        node.h = node.h == -1 ? Heuristic(node, ePoint) : node.h;
                        node.f = node.g + node.h;
                    }
                }

            }
            return null;
        }
    }
}
