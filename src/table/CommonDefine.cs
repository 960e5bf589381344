using System.Collections.Generic;

namespace table
{
    /// <summary>
    /// The single row of game-wide values.
    /// </summary>
    public class CommonDefine
    {
        /// <summary>
        /// Damage multiplier of a critical hit.
        /// </summary>
        public float CritValue;

        /// <summary>
        /// Lowest and highest seconds between two bonus monsters.
        /// </summary>
        public List<int> RainbowTimeDropCD = new List<int>();
    }
}
