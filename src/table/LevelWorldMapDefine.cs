using System.Collections.Generic;

namespace table
{
    /// <summary>
    /// Map row, looked up by Id: SizeX by SizeY cells, one Brush number per cell in MapStr, row by
    /// row from the top.
    /// </summary>
    public class LevelWorldMapDefine
    {
        public int Id;

        public int SizeX;

        public int SizeY;

        public List<int> MapStr = new List<int>();
    }
}
