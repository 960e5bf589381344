/*
 * Parses a flat list of brush codes into cells keyed by grid coordinate, recording the start cells
 * and the end cell along the way. Rows run downward, so every y is zero or negative.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    public class MapGrid
    {
        public Vector2Int vector2Int;
        public Brush brush;
    }
    public class MapData
    {
        public int w;
        public int h;
        public List<Vector2Int> starts;
        public Vector2Int end;
        public Dictionary<Vector2Int, MapGrid> mapGrids;
        public MapData(List<int> dataList, int w, int h)
        {
            // On a size mismatch the constructor returns early, and w, h, starts, end and mapGrids
            // keep their default values.
            if (dataList.Count != w * h)
                return;
            this.w = w;
            this.h = h;
            mapGrids = new Dictionary<Vector2Int, MapGrid>();
            starts = new List<Vector2Int>();
            for (int i = 0; i < dataList.Count; ++i)
            {
                // Row i/w becomes a negative y and the column becomes x. For example, w = 5 and i
                // = 7 give the cell (2, -1).
                int y = -i / w;
                int x = i % w;
                var mapGrid = new MapGrid();
                var vector2Int = new Vector2Int(x, y);
                mapGrid.vector2Int = vector2Int;
                mapGrid.brush = (Brush)dataList[i];
                if (dataList[i] == (int)Brush.Start)
                {
                    starts.Add(vector2Int);
                }else if(dataList[i] == (int)Brush.End)
                {
                    // If several cells are End, the last one in the list wins.
                    end = vector2Int;
                }
                mapGrids.Add(vector2Int, mapGrid);
            }
        }
    }
}
