/*
 * A bouncing bullet that homes on its target's center every frame. After a hit, it jumps to
 * another living monster within radius R of the impact until its jump budget is spent. The targets
 * list records every unit already hit, so none is picked twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using Object = UnityEngine.Object;

namespace TDBattle
{
    public class SpringBullet : Bullet
    {
        private float spd;
        private List<Unit> targets = new List<Unit>();
        private int jumpCount;

        public SpringBullet(Unit host, Unit target, ActiveSkill activeSkill, table.BulletDefine bulletDefine) : base(host,
            target, activeSkill, bulletDefine)
        {
            spd = bulletDefine.BulletParam.Speed;
            targets.Add(target);
            bulletGo = EzPool.Spawn(bulletDefine.BulletModel, battle.poolRoot, host.Pos);
            bulletGo.SetChildrenLayer(BattleLayer.battle);
            LastPos = Pos = host.Pos;
        }


        public override void Update()
        {
            if (IsDead)
                return;

            Vector3 targetPos = target.CenterPos;
            Vector3 toTarget = targetPos - Pos;
            Vector3 dir = toTarget.normalized;

            float sqrDistToTarget = toTarget.sqrMagnitude;
            // This is the distance covered this frame. Comparing squared values avoids a square
            // root, and the bullet snaps onto the target when this step would reach it.
            float moveDis = BattleDefine.FrameLen * spd;

            if (moveDis * moveDis >= sqrDistToTarget)
            {
                Hit(targetPos);
                return;
            }

            Vector3 move = moveDis * dir;
            Pos += move;
            bulletGo.transform.LookAt(targetPos);
            Rotation = bulletGo.transform.rotation;
        }

        public void Hit(Vector3 targetPos)
        {
            Pos = targetPos; //移动到目标身上
            OnHit(targetPos);

            // jumpCount tells listeners which bounce this is, starting at 0 for the first target.
            activeSkill.DispatchBulletHit(this, new List<Unit>() { target }, this.jumpCount);

            // With JumpCount 2 the bullet hits up to three units: it jumps at counts 0 and 1, then
            // is destroyed after the hit at count 2.
            if (this.jumpCount < (int)bulletDefine.BulletParam.JumpCount)
            {
                TargetFinder targetFinder = new TargetFinder();
                targetFinder.findTargetType = FindTargetType.Find;
              
                List<Unit> results = FindTarget(BattleFunc.ToVector2(targetPos), battle.monsters);
                if (results != null)
                {
                    results.RemoveAll(u => targets.Contains(u));
                }

                if (results.Count > 0)
                {
                    // Takes the first match in battle.monsters order, not the nearest one.
                    target = results[0];
                    targets.Add(target);
                    jumpCount++;
                    return;
                }
            }
            
            Destroy();
        }

        private List<Unit> FindTarget(Vector2 center, List<Unit> candidates)
        {
            float r = bulletDefine.BulletParam.R;
            List<Unit> results = new List<Unit>();
            // Caps the results at 100. The radius test is strict, so a unit exactly at distance R
            // is left out.
            int max = 100;
            for (int i = 0; i < candidates.Count; i++)
            {
                if (candidates[i].IsDead)
                    continue;
                if (Vector2.SqrMagnitude(center - BattleFunc.ToVector2(candidates[i].Pos)) < r * r)
                {
                    results.Add(candidates[i]);
                    if (results.Count == max)
                        return results;
                }
            }

            return results;
        }
    }
}
