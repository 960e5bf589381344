/*
 * A bullet that travels nowhere: on its first Update it reports a hit on its target, plays the hit
 * effects at the target's centre and marks itself dead, so BulletMgr removes it in that same tick.
 */
using System.Collections.Generic;

namespace TDBattle
{
    using BF = BattleFunc;
    public class EmptyBullet : Bullet
    {
        public EmptyBullet(Unit host, Unit target, ActiveSkill activeSkill, table.BulletDefine bulletDefine)
            : base(host, target, activeSkill, bulletDefine)
        {
        }

        public override void Update()
        {
            activeSkill.DispatchBulletHit(this, new List<Unit>() { target }, 0);
            OnHit(target.CenterPos);
            IsDead = true;
        }
    }
}
