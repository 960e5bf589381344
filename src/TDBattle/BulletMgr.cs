/*
 * Bullets fired by units for active skills, and the manager that creates and updates them.
 * CreateBullet picks a bullet class from the bullet type in config and registers the bullet both
 * in the battle's movable list and in its own list. Each BulletMgr.Update calls every bullet's
 * Update, which subclasses override, then drops bullets marked dead. The base Bullet keeps current
 * and last position and rotation for IMovable, despawns its view object once and plays the
 * configured hit effect and sound.
 */
using System.Collections.Generic;
namespace TDBattle
{
    using UnityEngine;
    using BF = BattleFunc;

    public class Bullet : IMovable, IDeadable
    {
        public Vector3 LastPos
        {
            get => lastPos;
            set => lastPos = value;
        }

        public Vector3 Pos
        {
            get => pos;
            set => pos = value;
        }

        public Quaternion LastRotation
        {
            get => lastRotation;
            set => lastRotation = value;
        }

        public Quaternion Rotation
        {
            get => rotation;
            set => rotation = value;
        }

        private Vector3 pos;
        private Vector3 lastPos;
        private Quaternion rotation;
        private Quaternion lastRotation;
        public bool IsDead { get; set; }
        public GameObject bulletGo;
        protected table.BulletDefine bulletDefine;
        protected ActiveSkill activeSkill;
        protected Unit host;
        protected Unit target;
        protected Battle battle;

        public Bullet(Unit host, Unit target, ActiveSkill activeSkill, table.BulletDefine bulletDefine)
        {
            this.host = host;
            this.target = target;
            this.activeSkill = activeSkill;
            this.battle = host.battle;
            this.bulletDefine = bulletDefine;
            // Bullets start at the host's position; subclasses decide how they travel from there.
            Pos = host.Pos;
        }

        public void SetViewPos(Vector3 pos)
        {
            // Bullets without a view object skip view positioning.
            if (bulletGo == null)
                return;
            bulletGo.transform.localPosition = pos;
        }

        public virtual void Update()
        {
        }

        public virtual void Destroy()
        {
            // Guards against despawning the view object twice.
            if (IsDead)
                return;
            IsDead = true;
            if (bulletGo != null)
                EzPool.Despawn(bulletGo);
        }

        public virtual void OnHit(Vector3 hitPos)
        {
            // Each of the hit effect and sound is optional, and an empty name skips it; the effect
            // spawns at the hit position under the battle's pool root.
            if (!string.IsNullOrEmpty(bulletDefine.BulletBoomEffect))
                EzPool.TrySpawn(bulletDefine.BulletBoomEffect, battle.poolRoot, hitPos);
            if (!string.IsNullOrEmpty(bulletDefine.BulletBoomSFX))
                EzPool.TryPlaySound(bulletDefine.BulletBoomSFX, battle.poolRoot);
        }
    }

    public class BulletMgr
    {
        private Battle battle;
        public List<Bullet> bullets = new List<Bullet>();

        public BulletMgr(Battle battle)
        {
            this.battle = battle;
        }

        public void Update()
        {
            // Count is read on every pass, so bullets created during this loop are also updated
            // this tick.
            for (var i = 0; i < bullets.Count; i++)
            {
                bullets[i].Update();
            }

            // Dead bullets are removed after the loop so the list is not changed while it is being
            // indexed.
            bullets.RemoveAll(bullet => bullet.IsDead);
        }

        public Bullet CreateBullet(Unit host, Unit target, ActiveSkill activeSkill, int bulletID)
        {
            Bullet bullet = null;
            var bulletDefine = table.Config.Instance.GetBulletById(bulletID);
            switch (bulletDefine.BulletType)
            {
                case table.BulletType.EmptyBullet:
                    bullet = new EmptyBullet(host, target, activeSkill, bulletDefine);
                    break;
                case table.BulletType.Trace:
                    bullet = new TraceBullet(host, target, activeSkill, bulletDefine);
                    break;
                case table.BulletType.Spring:
                    bullet = new SpringBullet(host, target, activeSkill, bulletDefine);
                    break;
                case table.BulletType.Linear:
                    bullet = new LinearBullet(host, target, activeSkill, bulletDefine);
                    break;
            }

            // An unknown bullet type is logged and returns null, and nothing is registered.
            if (bullet == null)
            {
                BattleLog.LogError("bullet is null ");
                return null;
            }

            battle.moveUnits.Add(bullet);
            bullets.Add(bullet);

            return bullet;
        }
    }
}
