/*
 * Moves a monster along its route one corner at a time, once per frame. OnInit takes the monster
 * from args[0]. OnEnter starts the run animation and drops any current target. OnUpdate does
 * nothing while the monster is dead or stunned; otherwise it picks the next corner when there is
 * no target and steps toward it. Arriving at a corner on the end cell dispatches a lost game.
 */
using table;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using TDBattle;
using UnityEngine.UI;

namespace TDBattle
{
    public class MonsterRunState : IState
    {
        Monster monster;
        bool hasMoveTarget = false;
        private Vector3 targetPos;
        Battle battle;

        public override void OnInit(params object[] args)
        {
            this.monster = args[0] as Monster;
            this.battle = monster.battle;
        }


        public override void OnEnter(params object[] args)
        {
            this.monster.view.PlayAnim("run", 1f);
            this.hasMoveTarget = false;

        }

        public override void OnUpdate()
        {
            if (monster.IsDead || monster.stun>0)
                return;
            if (!hasMoveTarget)
            {
                FindNewTarget();
            }
            MoveToTarget();
        }

        void FindNewTarget()
        {
            int wayIdx = monster.path.GetNextCorner(this.monster);
            // The clamp keeps the index inside wayPoint. The 2D corner maps to x and z at ground
            // height 0.
            wayIdx = BattleFunc.Clamp(wayIdx, 0, monster.wayPoint.Count - 1);
            var corner = monster.wayPoint[wayIdx];
            targetPos = new Vector3(corner.x, 0, corner.y);
            hasMoveTarget = true;
        }

        void MoveToTarget()
        {
            Vector3 deltaDir = targetPos - monster.Pos;

            //可移动距离
            Vector3 dir = deltaDir.normalized;
            float distToTarget = deltaDir.magnitude;
            float sqrDistToTarget = deltaDir.sqrMagnitude;
            // One frame's travel: with spd 3 and a frame length of 0.05 the step is 0.15 units.
            var stepDist = monster.spd * BattleDefine.FrameLen;
            float sqrStepDist = stepDist * stepDist;
            // Compares squared lengths so no square root is needed. True when this frame's step
            // reaches or passes the target, and then the step ends on the target.
            if (sqrStepDist >= sqrDistToTarget)
            {

                // Shortening the step lands the monster exactly on the corner. Clearing the target
                // makes the next update pick the following corner.
                stepDist = distToTarget;

                hasMoveTarget = false;

                // The game is lost when the corner just reached lies in the map's end cell.
                if(battle.map.mapData.end == BattleFunc.GetGridPos(BattleFunc.ToVector2(targetPos)))
                {
                    battle.battleEvent.DispatchGameOver(false);
                }
            }
            var vecRun = dir * stepDist;
            monster.Pos += vecRun;
            // Running total of the distance walked, including the shortened final step.
            monster.moveDist += stepDist;
            monster.view.FaceToPos(BattleFunc.ToVector2(targetPos));
        }

    }
}
