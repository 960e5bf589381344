/*
 * A homing bullet that starts at its host's position and spawns an optional pooled model on the
 * battle layer. Each Update moves it one fixed step straight toward the target's current center.
 * When that step would reach or pass the target, it snaps onto the target, runs hit handling,
 * reports that single target to the skill, and destroys itself.
 */
using UnityEngine;
using table;
using System.Collections.Generic;

namespace TDBattle
{
    public class TraceBullet : Bullet
    {
        float spd;

        public TraceBullet(Unit host, Unit target, ActiveSkill activeSkill, BulletDefine bulletDefine) : base(host, target, activeSkill, bulletDefine)
        {
            spd = bulletDefine.BulletParam.Speed;
            Pos = host.Pos;

            LastPos = Pos;
            if (!string.IsNullOrEmpty(bulletDefine.BulletModel))
            {
                bulletGo = EzPool.Spawn(bulletDefine.BulletModel, battle.poolRoot, Pos);
                bulletGo.transform.localRotation = Quaternion.identity;
                Util.SetChildrenLayer(bulletGo, BattleLayer.battle);
            }
        }

        public override void Update()
        {
            if (IsDead)
            {
                return;
            }

            Vector3 targetPos = target.CenterPos;
            Vector3 needDir = targetPos - Pos;
            // A zero distance would normalize to zero, but that case takes the hit branch below
            // because any step reaches it.
            Vector3 needDirNorm = needDir.normalized;
            float sqrDisToTarget = needDir.sqrMagnitude;

            float realDist = spd * BattleDefine.FrameLen;

            // Squared lengths are compared to avoid a square root; the hit fires when the step
            // length is at least the remaining distance.
            if (realDist * realDist >= sqrDisToTarget)
            {
                Pos = targetPos;

                OnHit(targetPos);
                activeSkill.DispatchBulletHit(this, new List<Unit>() { target });
                Destroy();
            }
            else
            {
                Vector3 distance = realDist * needDirNorm;

                Pos += distance;
                if (bulletGo != null)
                {
                    bulletGo.transform.LookAt(targetPos);
                    // The logical rotation is copied from the model after LookAt; with no model,
                    // Rotation stays unchanged.
                    Rotation = bulletGo.transform.rotation;
                }
            }
        }
    }
}
