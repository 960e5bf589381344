/*
 * Base battle unit that holds the logical position and rotation with their previous-frame values,
 * its skills, an optional state machine, a buff manager and a view. Update ticks the state
 * machine, then each active skill in list order, then buffs. AddSkill routes a skill id to the
 * active or passive list by its config file extension, and also keeps a normal-attack skill in
 * normalAttack. Death is reported through the OnDead event raised by DispatchDead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace TDBattle
{
    public class Unit : IMovable, IDeadable
    {
        public Battle battle;

        /// <summary>
        /// 移动逻辑所使用的位置
        /// </summary>
        Vector3 pos;

        Vector3 lastPos;

        // actual rotation
        Quaternion rotation;

        Quaternion lastRotation;

        public List<ActiveSkill> activeSkills = new List<ActiveSkill>();
        public List<PassiveSkill> passiveSkills = new List<PassiveSkill>();
        public UnitView view;

        public StateMachine fsm;

        public NormalAttack normalAttack;

        public BuffMgr buffMgr;

        public event Action<bool> OnDead;

        public table.ModelDefine modelDef;

        public Unit(Battle battle)
        {
            this.battle = battle;
            buffMgr = new BuffMgr(this);
        }

        public Vector3 LastPos
        {
            get { return lastPos; }
            set { lastPos = value; }
        }

        public Vector3 Pos
        {
            get { return pos; }
            set { pos = value; }
        }

        /// <summary>
        /// In the base class the center, head and foot positions are all pos, and setting any of
        /// them moves the unit. Subclasses such as Tower override the getters.
        /// </summary>
        public virtual Vector3 CenterPos { get { return pos; } set { pos = value; } }

        public virtual Vector3 HeadPos { get { return pos; } set { pos = value; } }

        public virtual Vector3 FootPos { get { return pos; } set { pos = value; } }

        public Quaternion LastRotation
        {
            get { return lastRotation; }
            set { lastRotation = value; }
        }

        public Quaternion Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public bool IsDead { get; set; }

        /// <summary>
        /// Moves only the view's local transform, not the logical pos; does nothing without a view.
        /// </summary>
        public void SetViewPos(Vector3 pos)
        {
            if (view != null)
            {
                view.transform.localPosition = pos;
            }
        }

        public virtual void Update()
        {
            if (fsm != null)
            {
                fsm.Update();
            }

            // Count is re-read on each pass, so a skill added during an update is ticked in that
            // same loop.
            for (int i = 0; i < activeSkills.Count; i++)
            {
                activeSkills[i].Update();
            }

            if (buffMgr != null)
            {
                buffMgr.Update();
            }
        }

        public void AddSkill(int skillId)
        {
            var skillDef = table.Config.Instance.GetSkillById(skillId);
            string extension = Path.GetExtension(skillDef.Cfg);
            // Only an exact ".abi" extension (case-sensitive) makes an active skill; anything
            // else, including no extension, becomes passive.
            if (extension == ".abi")
                AddActiveSkill(skillId);
            else
                AddPassiveSkill(skillId);
        }

        public void AddActiveSkill(int skillId)
        {
            var skillDef = table.Config.Instance.GetSkillById(skillId);
            ActiveSkill attackSkill;
            // A second normal-attack skill replaces the normalAttack reference, but both stay in
            // activeSkills.
            if (skillDef.ActiveSkillCfg.isNormalAttack)
            {
                normalAttack = new NormalAttack(this, skillDef);
                attackSkill = normalAttack;
            }
            else
                attackSkill = new ActiveSkill(this, skillDef);

            activeSkills.Add(attackSkill);
        }

        public void AddPassiveSkill(int skillId)
        {
            var skillDef = table.Config.Instance.GetSkillById(skillId);
            var passiveSkillDef = skillDef.PassiveSkillCfg;
            PassiveSkill passiveSkill = new PassiveSkill(this, skillDef);
            passiveSkills.Add(passiveSkill);
        }



        /// <summary>
        /// beKilled is passed unchanged to every OnDead handler.
        /// </summary>
        public void DispatchDead(bool beKilled)
        {
            if (OnDead != null)
            {
                OnDead(beKilled);
            }
        }
    }
}
