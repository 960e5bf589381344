namespace table
{
    /// <summary>
    /// Buff table row, looked up by Id. Buffs of one BuffType and AddRule meet by that rule.
    /// </summary>
    public class BuffDefine
    {
        public int Id;

        public int BuffType;

        public AddRule AddRule;

        public int Priority;

        public int MaxOverlayCount = 1;

        public int EffectId;
    }
}
