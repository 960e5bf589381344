namespace table
{
    /// <summary>
    /// Model table row, looked up by the Model address; Center and Head are heights above the
    /// unit's feet.
    /// </summary>
    public class ModelDefine
    {
        public string Model = "";

        public float Center;

        public float Head;
    }
}
