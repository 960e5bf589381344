namespace table
{
    /// <summary>
    /// Rune table row, looked up by Id; Value is the bonus of one rune.
    /// </summary>
    public class RuneDefine
    {
        public int Id;

        public float Value;
    }
}
