/*
 * Runs one active skill as a state. Entering starts the cooldown and faces the first target. Each
 * update adds to skillTime and moves through three phases: play the animation, fire the action at
 * skillActionTime, and finish at skillTime. Combo skills run the cycle twice at double time speed.
 */
using DrareRia;

namespace TDBattle
{
    public class SkillState : IState
    {
        private Unit unit;
        private ActiveSkill activeSkill;
        private float skillTime;
        private int step;
        private float skillSpd;

        public override void OnInit(params object[] args)
        {
            base.OnInit(args);
            unit = args[0] as Unit;
        }

        public override void OnEnter(params object[] args)
        {
            base.OnEnter(args);
            activeSkill = args[0] as ActiveSkill;
            step = 0;
            skillTime = 0;
            activeSkill.StartSkill(); //开始CD
            unit.view.FaceToUnit(activeSkill.targets[0]);
            
            skillSpd = BattleDefine.FrameLen;
            if (activeSkill.activeSkillCfg.isCombo)
            {
                skillSpd *= 2;
            }
        }

        public override void OnUpdate()
        {
            base.OnUpdate();

            skillTime += skillSpd;
            // Phases can follow each other within one update, so a skillActionTime of 0 fires the
            // action in the same frame the animation starts.
            if (step % 3 == 0)
            {
                unit.view.PlayAnim(
                    activeSkill.activeSkillCfg.anim,
                    activeSkill.activeSkillCfg.isCombo ? 2 : 1);
                step++;
            }

            if (step % 3 == 1 && skillTime >= activeSkill.activeSkillCfg.skillActionTime)
            {
                activeSkill.StartAction();
                step++;
            }

            if (step % 3 == 2 && skillTime >= activeSkill.activeSkillCfg.skillTime)
            {
                // For a combo, step 2 moves to 3 and resets the time for a second cycle; at step
                // 5, 5 / 3 == 1 ends the skill.
                if (!activeSkill.activeSkillCfg.isCombo || step / 3 == 1)
                {
                    fsm.Fire("SkillComplete");
                    // In C#, -1 % 3 is -1, so no phase matches and the state idles until the
                    // machine leaves it.
                    step = -1;
                }
                else
                {
                    step++;
                    skillTime = 0;
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
