/*
 * Flies a bullet in a straight line a fixed distance toward where its target stood and hits every
 * living monster inside its radius, each monster only once.
 */
using UnityEngine;
using System.Collections.Generic;
using table;

namespace TDBattle {
public class LinearBullet : Bullet {
    float spd;
    Vector3 flyDir;
    Vector3 targetPos;
    List<Unit> targets = new List<Unit>();

    public LinearBullet(Unit host, Unit target, ActiveSkill activeSkill, BulletDefine bulletDefine) : base(host, target, activeSkill, bulletDefine) {
        spd = bulletDefine.BulletParam.Speed;

        float flyDist = bulletDefine.BulletParam.FlyDist;

        // Aiming at the target's centre at the bullet's own height keeps the direction level; the
        // end point is then pushed out to FlyDist along it.
        targetPos = new Vector3(target.CenterPos.x, Pos.y, target.CenterPos.z);
        flyDir = (targetPos - Pos).normalized;
        targetPos = Pos + flyDir * flyDist;
        // Dropping the end point to ground height changes the direction, so it is normalized
        // again.
        targetPos.y = 0;
        flyDir = (targetPos - Pos).normalized;
        bulletGo = EzPool.Spawn(bulletDefine.BulletModel, battle.poolRoot, host.Pos);
        Util.SetChildrenLayer(bulletGo, BattleLayer.battle);
        LastPos = Pos = host.Pos;
    }

    public override void Update() {
        if (IsDead) return;
        float stepDist = BattleDefine.FrameLen*spd;
        float sqrDistToEnd = Vector3.SqrMagnitude(targetPos - Pos);

        // Squared distances avoid a square root; with speed 10 and a 0.1 frame, the step is 1, so
        // 0.8 left snaps to the end and destroys the bullet, still checking hits this frame.
        if(stepDist*stepDist >= sqrDistToEnd) {
            Pos = targetPos;
            Destroy();
        } else {
            var step = stepDist * flyDir;
            Pos = Pos + step;
        }

        var hittedTargets = FindTarget(BattleFunc.ToVector2(Pos), battle.monsters);
        if(hittedTargets != null) {
            // 去除已经命中的目标
            hittedTargets.RemoveAll((u) => targets.Contains(u));
        }

        if(hittedTargets.Count > 0) {
            // Remembering every hit unit stops a monster that stays inside the radius across
            // frames from being hit again.
            targets.AddRange(hittedTargets);
            activeSkill.DispatchBulletHit(this, hittedTargets, 0);
            foreach(var target in hittedTargets) {
                OnHit(target.Pos);
            }
        }
    }

    /// <summary>
    /// Collects living candidates strictly inside radius R of the center, stopping once 100 are
    /// found.
    /// </summary>
    private List<Unit> FindTarget(Vector2 center, List<Unit> candidates) {
        float r = bulletDefine.BulletParam.R;
        List<Unit> hits = new List<Unit>();
        int max = 100;
        for(int i = 0; i < candidates.Count; i++) {
            if(candidates[i].IsDead) continue;
            var dist = Vector2.SqrMagnitude(center - BattleFunc.ToVector2(candidates[i].Pos));
            if(dist < r*r) {
                hits.Add(candidates[i]);
                if(hits.Count == max) {
                    return hits;
                }
            }
        }
        return hits;
    }

}
}
