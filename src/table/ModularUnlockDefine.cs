namespace table
{
    /// <summary>
    /// Feature unlock row, looked up by UnlockType; the feature opens at the PveId progress score.
    /// </summary>
    public class ModularUnlockDefine
    {
        public UnlockType UnlockType;

        public int PveId;
    }
}
