/*
 * Defines the integer-backed enumerations in the table namespace, covering add rules, attach
 * positions, bullet kinds, goods, items, movement and unlocks. Every member has an explicit value
 * counting up from 0, so its number stays fixed even if members are reordered.
 */
namespace table
{
public enum AddRule
{
    Replace = 0,
    Overlay = 1,
    ResetTime = 2,
    Normal = 3,
}
public enum AttachPos
{
    Head = 0,
    Foot = 1,
    Center = 2,
    Rotate = 3,
}
public enum BulletType
{
    /// <summary>
    /// None is 0, so it is the value of any BulletType field left unset.
    /// </summary>
    None = 0,
    EmptyBullet = 1,
    Trace = 2,
    PointParabola = 3,
    TrackParabola = 4,
    LightningChain = 5,
    Spring = 6,
    Linear = 7,
    TracePath = 8,
}
public enum GoodsType
{
    AdsCrystal = 0,
    CrystalBuyGold = 1,
    CrystalBuyTower = 2,
    CrystalBuyGem = 3,
    GemBuyRune = 4,
    Iap = 5,
    Vip = 6,
}
public enum ItemType
{
    Resource = 0,
    RandomTower = 1,
    RandomRune = 2,
    AD = 3,
    Rune = 4,
    Tower = 5,
    OfflineGold = 6,
}
public enum MoveType
{
    Ground = 0,
    Fly = 1,
}
public enum UnlockType
{
    RemoteTower = 0,
    MagicTower = 1,
    EditFormation = 2,
    Task = 3,
    DoubleGold = 4,
    DoubleBattleSpd = 5,
    AutoRecruit = 6,
    AutoMerge = 7,
    RecruitCD = 8,
    Camp = 9,
    Rune = 10,
    Shop = 11,
    Ufo = 12,
    RainbowTime = 13,
    Turntalbe = 14,
    SortLayout = 15,
}
}
