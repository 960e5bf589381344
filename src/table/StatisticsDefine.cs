/*
 * Table row that pairs a numeric Id with a description text.
 */
namespace table
{
    public class StatisticsDefine
    {
        public int Id;

        public string Desc = "";
    }
}
