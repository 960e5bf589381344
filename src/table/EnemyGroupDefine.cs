using System.Collections.Generic;

namespace table
{
    /// <summary>
    /// Enemy group row, looked up by Id. Each troop is [monsterId, count, delay in seconds,
    /// interval in tenths of a second].
    /// </summary>
    public class EnemyGroupDefine
    {
        public int Id;

        public List<List<int>> troopList = new List<List<int>>();
    }
}
