using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    /// <summary>
    /// The points a monster walks between: every cell where the route turns, then its last cell.
    /// </summary>
    public class Way
    {
        /// <summary>
        /// Refilled in place, so monsters already walking the route follow a new one.
        /// </summary>
        public List<Vector2> Way1 = new List<Vector2>();

        public void ResetPath(List<Vector2Int> grids)
        {
            Way1.Clear();
            for (int i = 1; i < grids.Count - 1; i++)
            {
                if (BattleFunc.GetDir(grids[i - 1], grids[i]) != BattleFunc.GetDir(grids[i], grids[i + 1]))
                {
                    Way1.Add(grids[i]);
                }
            }
            if (grids.Count > 0)
            {
                Way1.Add(grids[grids.Count - 1]);
            }
        }
    }
}
