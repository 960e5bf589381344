/*
 * Applies a speed modifier to a monster while the buff lives. The rate is added to the monster's
 * spdBuffs and removed on Destroy, and ResetSpd recomputes the speed both times.
 */
namespace TDBattle
{
    public class SpeedBuff : BuffAction
    {
        private Monster monster;
        private float speedRate;

        public SpeedBuff(Buff buff, BuffAttr buffAttr) : base(buff, buffAttr)
        {
            speedRate = buffAttr.value.GetFloatValue();
            monster = unit as Monster;
            monster.spdBuffs.Add(speedRate);
            monster.ResetSpd();
        }

        public override void Destroy()
        {
            base.Destroy();

            monster.spdBuffs.Remove(speedRate);
            monster.ResetSpd();
        }
    }
}
