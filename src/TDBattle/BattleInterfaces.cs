using System.Numerics;

namespace TDBattle
{
    /// <summary>
    /// Moved by the logic ticks and drawn between its last and current position.
    /// </summary>
    public interface IMovable
    {
        Vector3 LastPos { get; set; }
        Vector3 Pos { get; set; }
        void SetViewPos(Vector3 pos);
    }

    public interface IDeadable
    {
        bool IsDead { get; set; }
    }

    public interface ILife
    {
        void ChangeLife(BigInteger changeLife, bool isCrit = false);
    }

    public interface IAttackable
    {
        BigInteger AttackPower { get; }
    }

    public delegate void OnTimeOut();

    public delegate void OnTimeOutWithArgs(params object[] args);

    /// <summary>
    /// Each value V has its state class TDBattle.VState.
    /// </summary>
    public enum MonsterState
    {
        MonsterRun,
    }

    public enum TowerState
    {
        Stand,
        Skill,
    }

    public enum AllState
    {
        Stand = TowerState.Stand,
        Skill = TowerState.Skill,
    }
}
