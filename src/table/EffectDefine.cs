namespace table
{
    /// <summary>
    /// Buff effect row, looked up by Id: a colour (RRGGBBAA hex), a model attached at AttachPos, or
    /// both. Of the effects of one Type, the higher Priority shows.
    /// </summary>
    public class EffectDefine
    {
        public int Id;

        public int Type;

        public int Priority;

        public string EffectColor = "";

        public string EffectModel = "";

        public AttachPos AttachPos;
    }
}
