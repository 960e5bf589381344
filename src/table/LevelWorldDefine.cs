using System.Collections.Generic;

namespace table
{
    /// <summary>
    /// Level world row, looked up by Id: its map, the enemy group of each of its 10 waves, and the
    /// HP and gold multipliers (kept as strings in the table).
    /// </summary>
    public class LevelWorldDefine
    {
        public int Id;

        public int MapId;

        public List<int> Levels = new List<int>();

        /// <summary>
        /// One entry for all waves, or one entry per wave, wave 1 first.
        /// </summary>
        public List<string> AdditionHp = new List<string>();

        public string Gold = "";

        /// <summary>
        /// Style number of the road tiles, as in road_{Style}_{n}.
        /// </summary>
        public int Style;
    }
}
