namespace TDBattle
{
    /// <summary>
    /// Tower kind, numbered as the Kind column of the tower table.
    /// </summary>
    public enum TowerKind
    {
        Melee = 1,
        Range = 2,
        Magic = 3,
    }

    /// <summary>
    /// Direction of one step between neighbouring cells; Invalid when the cells are the same.
    /// </summary>
    public enum Dir
    {
        Invalid = 0,
        Up = 1,
        Down = 2,
        Left = 3,
        Right = 4,
    }

    /// <summary>
    /// Kind of a map cell; the map string of a level stores these numbers, one per cell.
    /// </summary>
    public enum Brush
    {
        Path = 0,
        Obstacle = 1,
        Start = 2,
        End = 3,
    }

    /// <summary>
    /// Where a skill or action looks for its units.
    /// </summary>
    public enum FindTargetType
    {
        /// <summary>
        /// The units the skill already has: the skill's targets, or the bullet's hits.
        /// </summary>
        SkillTargets = 0,
        Self = 1,
        NormalAttackTargets = 2,
        Find = 3,
    }

    /// <summary>
    /// Centre of a Find search.
    /// </summary>
    public enum FindCenter
    {
        Self = 0,
        SkillTarget = 1,
    }

    /// <summary>
    /// Which units a Find search may take; the battle reads no flag yet.
    /// </summary>
    [System.Flags]
    public enum UnitTargetFlags
    {
        None = 0,
    }

    /// <summary>
    /// How a Variable holds its number.
    /// </summary>
    public enum ValueType
    {
        Int = 0,
        Float = 1,
        BlackboardField = 2,
    }

    public enum BlackboardFieldType
    {
        Int = 0,
        Float = 1,
    }

    /// <summary>
    /// When an active skill may fire.
    /// </summary>
    public enum SkillTriggleType
    {
        Cd = 0,
        AttackCount = 1,
        Random = 2,
    }

    /// <summary>
    /// When an action of an active skill runs.
    /// </summary>
    public enum SkillTriggerTime
    {
        Start = 0,
        OnBulletHit = 1,
    }

    public enum SkillActionType
    {
        Damage = 0,
        DamageWithRate = 1,
        DamageChain = 2,
        AddBuff = 3,
        Focus = 4,
        Rainbow = 5,
    }

    public enum BuffAttrType
    {
        Poison = 0,
        Speed = 1,
        Stun = 2,
        AttackPower = 3,
    }

    public enum EffectType
    {
        SetColor = 0,
        AttachModel = 1,
    }

    public enum EffectState
    {
        Add = 0,
        Remove = 1,
    }
}
