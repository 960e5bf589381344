namespace table
{
    /// <summary>
    /// Bullet table row, looked up by Id; the model, hit effect and hit sound are pool addresses.
    /// </summary>
    public class BulletDefine
    {
        public int Id;

        public BulletType BulletType;

        public string BulletModel = "";

        public string BulletBoomEffect = "";

        public string BulletBoomSFX = "";

        public BulletParam BulletParam = new BulletParam();
    }

    /// <summary>
    /// Flight settings of a bullet; each bullet type reads the ones it needs.
    /// </summary>
    public class BulletParam
    {
        public float Speed;

        public float FlyDist;

        public float R;

        public float JumpCount;
    }
}
