/*
 * Handles the owning unit's death for a passive skill. If the unit was killed, a pooled ball flies
 * along a Bézier arc to the battle's rainbow position, and the rainbow event is dispatched when it
 * lands; otherwise the event fires at once. In both cases the shared rainbow timer in battleInfo
 * is restarted with a random cooldown, and SpawnMgr checks that timer before spawning the next
 * rainbow monster.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace TDBattle
{
    public class RainbowPassiveAction : PassiveSkillAction
    {
        private Unit target;
        private Unit unit;

        public RainbowPassiveAction(PassiveSkill passiveSkill, SkillActionCfg skillActionCfg) : base(passiveSkill, skillActionCfg)
        {
            unit = passiveSkill.unit;
            unit.OnDead += OnDead;
        }

        public void OnDead(bool beKilled)
        {
            if (beKilled) //飞行动画
            {
                Vector3 start = unit.Pos;
                Vector3 end = unit.battle.battleInfo.rainbowPosition;
            
                GameObject go = EzPool.Spawn("rainbowball", unit.battle.poolRoot, unit.Pos);
            
                // This is the integer overload of Random.Range, so the first control point shifts
                // sideways by a whole number from -4 to 3, while the second stays within half a
                // unit of the end.
                Vector3 control1 = new Vector3(Random.Range(-4, 4), 0, 0) + start;
                Vector3 control2 = new Vector3(Random.Range(-0.5f, 0.5f), 0, 0) + end;
            
                // DOTween CubicBezier takes triples of waypoint then two control points, so the
                // end point comes first and control1/control2 shape the arc.
                Vector3[] pathPos = { end, control1, control2 };
            
                go.transform.localEulerAngles = new Vector3(90, 0, 0);
                go.SetChildrenLayer(BattleLayer.battle);
                go.transform.localScale = Vector3.one * 0.7f;
                
                go.transform.DOPath(pathPos,1f, PathType.CubicBezier , PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(
                    () =>
                    {
                        // The dispatch waits for the tween, so listeners only hear of the rainbow
                        // after the ball arrives; the ball is then returned to the pool.
                        unit.battle.battleEvent.DispatchRainbow(beKilled);
                        EzPool.Despawn(go);
                    });
            }
            else
            {
                unit.battle.battleEvent.DispatchRainbow(beKilled);
            }
            
            
            //开始倒计时
            BattleInfo battleInfo = unit.battle.battleInfo;
            Rainbow rainbow = battleInfo.rainbow;
            List<int> cds = table.Config.Instance.Common[0].RainbowTimeDropCD;
            // Integer Random.Range excludes the upper bound, so a config of [60, 120] gives 60 to
            // 119 seconds.
            int rainbowCd = Random.Range(cds[0], cds[1]);
            // Time is in whole seconds: server time plus seconds since app start. SpawnMgr uses
            // the same sum, so both compare against one clock.
            int curTime = battleInfo.serverTime + (int)Time.realtimeSinceStartup;
            rainbow.nextTime = curTime + rainbowCd;
            rainbow.lastTime = curTime;
        }
    }
}
