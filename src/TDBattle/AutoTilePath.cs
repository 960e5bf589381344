/*
 * Builds the road visuals for map paths. For each inner cell of a path it ORs together the Dir
 * bits pointing to the previous and next cells, looks that mask up in tileSets, and spawns a
 * randomly chosen road variant from EzPool at that cell. pathViews maps each cell to its live
 * Tile, so a cell shared by several paths is redrawn with the union of their openings. Every call
 * first despawns all tiles from the previous call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    public class AutoTilePath
    {
        /// <summary>
        /// Bit flags, one per side; each combined value is the OR of its single sides, so RightDown
        /// is 8|2 = 10 and LeftUpRightDown is 15.
        /// </summary>
        public enum Dir
        {
            Up = 1,
            Down = 2,
            Left = 4,
            Right = 8,

            RightDown = 10,
            LeftRightDown = 14,
            LeftDown = 6,
            UpRightDown = 11,
            LeftUpRightDown = 15,
            LeftUpDown = 7,
            UpRight = 9,
            LeftUpRight = 13,
            LeftUp = 5,
            LeftRight = 12,
            UpDown = 3,
        }
        public class Tile
        {
            public Dir value;
            public List<string> objs;
            public GameObject go;
        }

        Dictionary<Dir, Tile> tileSets;
        Dictionary<Vector2Int, Tile> pathViews;
        /// <summary>
        /// Gives the side of `to` on which `from` lies, with smaller y called Down and smaller x
        /// called Left; from (2,5) to (3,5) gives Left. Only one axis is compared: when x differs,
        /// the y values are ignored.
        /// </summary>
        public static Dir GetDir(Vector2Int from, Vector2Int to)
        {
            if (from.x == to.x)
            {
                return from.y < to.y ? Dir.Down : Dir.Up;
            }
            else
            {
                return from.x < to.x ? Dir.Left : Dir.Right;
            }
        }
        public void GenPathView(IEnumerable<MapPath> paths, Transform root, int style)
        {
            ClearOldPath();
            foreach (var path in paths)
            {
                // Skips the first and last cell, so paths shorter than three cells draw nothing.
                // Example: prev (2,5), cell (3,5), next (3,6) gives Left|Up = 5, so a LeftUp piece
                // with suffix 9 is spawned.
                for (int i = 1; i < path.path.Count - 1; i++)
                {
                    Dir lastDir = GetDir(path.path[i - 1], path.path[i]);
                    Dir nextDir = GetDir(path.path[i + 1], path.path[i]);
                    Dir all = lastDir | nextDir;
                    Tile tile = null;
                    if (!pathViews.TryGetValue(path.path[i], out tile))
                    {
                        tile = new Tile();
                        pathViews.Add(path.path[i], tile);
                    }
                    else
                    {
                        // A cell already drawn by an earlier path loses its old object but keeps
                        // its old bits, so two straight pieces crossing become LeftUpRightDown.
                        EzPool.Despawn(tile.go);
                        all = tile.value | all;
                    }
                    all = tile.value | all;
                    tile.value = all;
                    // Only the masks registered in the constructor can be looked up, and any other
                    // mask makes the indexer throw. Random.Range with ints excludes the upper
                    // bound, so every variant in objs can be picked.
                    string name = string.Format("road_{0}_{1}", style, tileSets[all].objs[Random.Range(0, tileSets[all].objs.Count)]);
                    // Grid x maps to world x and grid y to world z, at a fixed height of -4.
                    tile.go = EzPool.Spawn(name, root, new Vector3(path.path[i].x, -4, path.path[i].y));
                }
            }
        }
        void ClearOldPath()
        {
            foreach (var item in pathViews.Values)
            {
                EzPool.Despawn(item.go);
            }
            pathViews.Clear();
        }

        public AutoTilePath()
        {
            // Each mask maps to the name suffixes of its road pieces. The straight LeftRight and
            // UpDown pieces have six variants each; the others have one.
            tileSets = new Dictionary<Dir, Tile>();
            tileSets.Add(Dir.RightDown, new Tile() { value = Dir.RightDown, objs = new List<string>() { "1" } });
            tileSets.Add(Dir.LeftRightDown, new Tile() { value = Dir.LeftRightDown, objs = new List<string>() { "2" } });
            tileSets.Add(Dir.LeftDown, new Tile() { value = Dir.LeftDown, objs = new List<string>() { "3" } });
            tileSets.Add(Dir.UpRightDown, new Tile() { value = Dir.LeftDown, objs = new List<string>() { "4" } });
            tileSets.Add(Dir.LeftUpRightDown, new Tile() { value = Dir.LeftUpRightDown, objs = new List<string>() { "5" } });
            tileSets.Add(Dir.LeftUpDown, new Tile() { value = Dir.LeftUpDown, objs = new List<string>() { "6" } });
            tileSets.Add(Dir.UpRight, new Tile() { value = Dir.UpRight, objs = new List<string>() { "7" } });
            tileSets.Add(Dir.LeftUpRight, new Tile() { value = Dir.LeftUpRight, objs = new List<string>() { "8" } });
            tileSets.Add(Dir.LeftUp, new Tile() { value = Dir.LeftUp, objs = new List<string>() { "9" } });
            tileSets.Add(Dir.LeftRight, new Tile() { value = Dir.LeftRight, objs = new List<string>() { "10", "11", "12", "13", "14", "15" } });
            tileSets.Add(Dir.UpDown, new Tile() { value = Dir.UpDown, objs = new List<string>() { "16", "17", "18", "19", "20", "21" } });
            pathViews = new Dictionary<Vector2Int, Tile>();
        }
    }
}
