using System.Collections.Generic;

namespace table
{
    /// <summary>
    /// Monster table row, looked up by Id. HP and Gold are scaled by the level world's multipliers.
    /// </summary>
    public class MonsterDefine
    {
        public int Id;

        public string Model = "";

        public float HP;

        public float MoveSpeed;

        public float Gold;

        public List<int> Skill = new List<int>();

        /// <summary>
        /// True when a bonus monster may take this monster's place.
        /// </summary>
        public bool Rainbow;

        /// <summary>
        /// Bit mask matched against a tower's TargetFlag.
        /// </summary>
        public int Flag = 1;

        public string DeadEffect = "";
    }
}
