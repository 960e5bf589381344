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

        float len = bulletDefine.BulletParam.FlyDist;
        var v = Pos;

        // Aim is flattened to the bullet's height so the direction is horizontal before extending
        // it.
        targetPos = new Vector3(target.CenterPos.x, Pos.y, target.CenterPos.z);
        flyDir = (targetPos - Pos).normalized;
        // The end point lies FlyDist along the aim, past the target, so the bullet keeps flying
        // after reaching it.
        targetPos = Pos + flyDir * len;
        // Forcing y to zero tilts the path toward the ground, so flyDir is normalized again.
        targetPos.y = 0;
        flyDir = (targetPos - Pos).normalized;
        bulletGo = EzPool.Spawn(bulletDefine.BulletModel, battle.poolRoot, host.Pos);
        Util.SetChildrenLayer(bulletGo, BattleLayer.battle);
        Pos = v = host.Pos;
        LastPos = v;
    }

    public override void Update() {
        if (IsDead) return;
        float speed = BattleDefine.FrameLen*spd;
        float len2 = Vector3.SqrMagnitude(targetPos - Pos);

        // Comparing squared lengths avoids a square root; a step that would overshoot snaps to the
        // end and dies, yet still checks hits this frame.
        if(speed*speed >= len2) {
            Pos = targetPos;
            Destroy();
        } else {
            var dist = speed * flyDir;
            Pos = Pos + dist;
        }

        var hittedTargets = FindTarget(BattleFunc.ToVector2(Pos), battle.monsters);
        if(hittedTargets != null) {
            // 去除已经命中的目标
            hittedTargets.RemoveAll((u) => targets.Contains(u));
        }

        if(hittedTargets.Count > 0) {
            targets.AddRange(hittedTargets);
            activeSkill.DispatchBulletHit(this, hittedTargets, 0);
            foreach(var target in hittedTargets) {
                OnHit(target.Pos);
            }
        }
    }

    private List<Unit> FindTarget(Vector2 center, List<Unit> targets) {
        float r = bulletDefine.BulletParam.R;
        List<Unit> tmp = new List<Unit>();
        int max = 100;
        for(int i = 0; i < targets.Count; i++) {
            if(targets[i].IsDead) continue;
            var dist = Vector2.SqrMagnitude(center - BattleFunc.ToVector2(targets[i].Pos));
            // Strict less-than: a monster exactly r away is missed. Distance is measured on the 2D
            // plane only.
            if(dist < r*r) {
                tmp.Add(targets[i]);
                // Caps hits per frame at 100.
                if(tmp.Count == max) {
                    return tmp;
                }
            }
        }
        return tmp;
    }

}
}
