namespace table
{
    /// <summary>
    /// Tech table row, looked up by Type; PerValue is the bonus of one tech level.
    /// </summary>
    public class TechDefine
    {
        public int Type;

        public float PerValue;
    }
}
