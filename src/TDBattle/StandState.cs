/*
 * Idle state: plays the stand animation on entry. Each update it switches to the skill state with
 * the first active skill whose IsValid returns true, so list order sets priority.
 */
using UnityEngine;

namespace TDBattle
{
    public class StandState : IState
    {
        private Unit unit;

        public override void OnInit(params object[] args)
        {
            base.OnInit(args);
            unit = args[0] as Unit;
        }

        public override void OnEnter(params object[] args)
        {
            base.OnEnter(args);
            unit.view.PlayAnim("stand");
        }

        public override void OnUpdate()
        {
            base.OnUpdate();
            for (int i = 0; i < unit.activeSkills.Count; i++)
            {
                if (unit.activeSkills[i].IsValid())
                {
                    fsm.ChangeState(AllState.Skill, unit.activeSkills[i]);
                    return;
                }
            }
        }
    }
}
