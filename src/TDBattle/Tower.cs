/*
 * A tower unit built from a tower type's config row. It picks the model definition, maps the
 * numeric kind to TowerKind, adds the configured skills and reads its level from battle info, then
 * computes attack power. Attack power multiplies an upgrade-table base by rune, level, kind, tech
 * and external-rate factors in fixed-point BigInteger arithmetic. Assigning AttackPowerRate
 * recomputes it. Center and head positions are raised above Pos by the model's heights.
 */
using System;
using System.Numerics;
using UnityEngine;

namespace TDBattle
{
    public class Tower : Unit, IAttackable
    {
        public Vector2Int gridPos;
        private ActiveSkill curActiveSkill;
        public table.TowerDefine towerDef;
        public int towerId;
        public TowerKind towerKind;
        private int towerLevel;
        private float attackPowerRate;
        public BigInteger attackPower;

        /// <summary>
        /// Setting the level does not recompute attack power; SetAttackPower must be called
        /// afterwards.
        /// </summary>
        public int TowerLevel { set { towerLevel = value; } }

        public float AttackPowerRate {
            get { return attackPowerRate; }
            set {
                attackPowerRate = value;
                SetAttackPower();
            }
        }

        public BigInteger AttackPower { get { return attackPower; } }

        public override Vector3 CenterPos
        {
            // Without a model definition the center falls back to Pos itself.
            get { return modelDef != null ? new Vector3(0, modelDef.Center, 0) + Pos : Pos; }
        }

        public override Vector3 HeadPos
        {
            get { return modelDef != null ? new Vector3(0, modelDef.Head, 0) + Pos : Pos; }
        }

        public bool working = true;

        public Tower(Battle battle, int towerId, int towerType) : base(battle)
        {
            this.towerId = towerId;
            towerDef = table.Config.Instance.GetTowerByType(towerType);
            if (!string.IsNullOrEmpty(towerDef.Model))
                modelDef = table.Config.Instance.GetModelByModel(towerDef.Model);

            switch (towerDef.Kind)
            {
                // Any kind other than Melee or Range becomes Magic.
                case (int)TowerKind.Melee:
                    towerKind = TowerKind.Melee;
                    break;
                case (int)TowerKind.Range:
                    towerKind = TowerKind.Range;
                    break;
                default:
                    towerKind = TowerKind.Magic;
                    break;
            }

            foreach (var skillId in towerDef.Skill)
            {
                AddSkill(skillId);
            }
            // The level is set before SetAttackPower because that method reads towerLevel.
            TowerLevel = battle.battleInfo.GetTowerLevel(towerDef.Type);
            SetAttackPower();
        }

        public void SetAttackPower()
        {
            // ComposeLevel is 1-based, so level 1 reads MLevels[0].
            BigInteger baseAttackPower = table.Config.Instance.GetTowerUpgradeByLevel(towerLevel).MLevels[towerDef.ComposeLevel - 1];

            float runeAdditionRate;
            // A kind with no rune entry leaves runeAdditionRate at 0.
            battle.battleProperty.runeAdditionalTowerAttackPower.TryGetValue(towerKind, out runeAdditionRate);

            float levelAdditionRate = 0;
            // Expects entries sorted by ascending Level: it keeps the last entry whose Level is at
            // or below the tower level. E.g. entries at levels 1, 5 and 10 with tower level 7 give
            // the level-5 addition; a tower below the first entry gets 0.
            foreach (var item in table.Config.Instance.TowerAdditionLevel)
            {
                if (item.Level <= towerLevel)
                    levelAdditionRate = item.Addition;
                else
                    break;
            }

            var kindAdditionArray = battle.battleProperty.kindAdditions;
            // Kind is 1-based, like ComposeLevel, when indexing the per-kind arrays.
            var kindAdditionRate = kindAdditionArray[towerDef.Kind - 1];

            var techAdditions = battle.battleProperty.techAdditions;
            var techAdditionRate = techAdditions[towerDef.Kind - 1];

            var attackFix = towerDef.AttackFix;
            // Each factor is scaled by 1000 and truncated into a BigInteger, and the divisions
            // strip all five scales, giving base × Π(1 + rate) / attackFix. E.g. base 100, rune
            // 0.1, other rates 0, attackFix 1: 100 × 1100 × 1000⁴ / 1000 / 1000⁴ = 110. An
            // attackFix of 0 throws DivideByZeroException.
            attackPower = baseAttackPower * new BigInteger((1 + runeAdditionRate) * 1000) * new BigInteger((1 + levelAdditionRate) * 1000) * new BigInteger((1 + kindAdditionRate) * 1000)
                * new BigInteger((1 + techAdditionRate) * 1000) * new BigInteger((1 + attackPowerRate) * 1000) / new BigInteger(attackFix * 1000) / 1000 / 1000 / 1000 / 1000;
        }
    }
}
