/*
 * Gathers per-battle bonuses from runes, buffs, techs and tower-kind levels into public fields
 * that battle code reads. Init rebuilds every group in a fixed order, and each Get* method clears
 * its own fields before applying entries, so Init can be called again without doubling values.
 * GetRune, GetTech and RefreshKindAddition are public and change the current totals in place:
 * GetRune adds to what is there, while GetTech and RefreshKindAddition overwrite one slot. Define
 * values come from the Config singleton, looked up by rune id, tech type and tower-addition level.
 */
using System.Collections.Generic;
using table;
using UnityEngine;

namespace TDBattle
{
    public class BattleProperty
    {
        /// <summary>
        /// Gold multiplier: 2 when buff id 3 is in the list, otherwise 1.
        /// </summary>
        public int buffDoubleGold = 1;
        /// <summary>
        /// Summed attack-power bonus per tower kind. A kind only has a key once some rune has added
        /// to it, so readers should expect missing keys.
        /// </summary>
        public Dictionary<TowerKind, float> runeAdditionalTowerAttackPower = new Dictionary<TowerKind, float>();
        public Dictionary<TowerKind, float> runeAdditionalTowerCritDamge = new Dictionary<TowerKind, float>();
        public float runeMonsterDropMoreGoldRate = 0;
        /// <summary>
        /// Three slots indexed by tower kind minus one, filled by RefreshKindAddition;
        /// techAdditions uses three slots in the same way for tech types 10, 11 and 12.
        /// </summary>
        public List<float> kindAdditions = new List<float>() {0, 0, 0};
        public List<float> techAdditions = new List<float>() {0, 0, 0};

        public void Init(List<Rune> runes, List<int> buffs, List<Tech> techs, List<int> towerKindLevels)
        {
            GetRunes(runes);
            GetBuffs(buffs);
            GetTechs(techs);
            // towerKindLevels must hold at least three entries, unlike the other lists, which may
            // be null.
            RefreshTowerKindAddions(towerKindLevels);
        }

        private void GetBuffs(List<int> buffs)
        {
            // Reset first so that a null list leaves the multiplier at 1 rather than a value from
            // an earlier Init.
            buffDoubleGold = 1;
            if (buffs == null)
                return;

            if (buffs.Contains(3))
                buffDoubleGold = 2;
            else
                buffDoubleGold = 1;
        }

        private void GetRunes(List<Rune> runes)
        {
            runeAdditionalTowerAttackPower.Clear();
            runeAdditionalTowerCritDamge.Clear();
            runeMonsterDropMoreGoldRate = 0;
            if (runes == null)
                return;
            foreach (var rune in runes)
            {
                GetRune(rune);
            }
        }

        private void GetTechs(List<Tech> techs)
        {
            // Tech types other than 10 to 12 are ignored by GetTech, so after this reset their
            // slots stay 0.
            techAdditions[0] = techAdditions[1] = techAdditions[2] = 0;
            if (techs == null)
                return;
            foreach (var tech in techs)
            {
                GetTech(tech);
            }
        }

        private void RuneAddAttackPower(TowerKind towerKind, float value)
        {
            // Accumulates, so several runes on one kind add up: runes worth 0.1 and 0.05 give
            // 0.15.
            if(runeAdditionalTowerAttackPower.TryGetValue(towerKind, out var oldValue))
                runeAdditionalTowerAttackPower[towerKind] = oldValue + value;
            else
                runeAdditionalTowerAttackPower.Add(towerKind, value);
        }
        
        private void RuneAddCritDamage(TowerKind towerKind, float value)
        {
            if(runeAdditionalTowerCritDamge.TryGetValue(towerKind, out var oldValue))
                runeAdditionalTowerCritDamge[towerKind] = oldValue + value;
            else
                runeAdditionalTowerCritDamge.Add(towerKind, value);
        }

        public void GetRune(Rune rune)
        {
            var runeDefine = Config.Instance.GetRuneById(rune.id);
            // The define value is scaled by how many copies are held, e.g. Value 0.02 with count 3
            // gives 0.06. Ids not handled below are still looked up but change nothing.
            var value = runeDefine.Value * rune.count;
            switch (rune.id)
            {
                case 3:
                    runeMonsterDropMoreGoldRate += value;
                    break;
                case 10:
                    RuneAddAttackPower(TowerKind.Melee, value);
                    break;
                case 11:
                    RuneAddAttackPower(TowerKind.Range, value);
                    break;
                case 12:
                    RuneAddAttackPower(TowerKind.Magic, value);
                    break;
                // Id 13 adds the same value to all three kinds; id 17 does the same for crit
                // damage.
                case 13:
                    RuneAddAttackPower(TowerKind.Melee, value);
                    RuneAddAttackPower(TowerKind.Range, value);
                    RuneAddAttackPower(TowerKind.Magic, value);
                    break;
                case 14:
                    RuneAddCritDamage(TowerKind.Melee, value);
                    break;
                case 15:
                    RuneAddCritDamage(TowerKind.Range, value);
                    break;
                case 16:
                    RuneAddCritDamage(TowerKind.Magic, value);
                    break;
                case 17:
                    RuneAddCritDamage(TowerKind.Melee, value);
                    RuneAddCritDamage(TowerKind.Range, value);
                    RuneAddCritDamage(TowerKind.Magic, value);
                    break;
            }
        }

        public void GetTech(Tech tech)
        {
            var techType = tech.type;
            var techDefine = Config.Instance.GetTechByType(techType);
            // Assigned, not added, so a second tech of the same type replaces the first. PerValue
            // 0.05 at level 4 gives 0.2.
            var value = techDefine.PerValue * tech.level;
            switch (techType)
            {
                case 10:
                    techAdditions[0] = value;
                    break;
                case 11:
                    techAdditions[1] = value;
                    break;
                case 12:
                    techAdditions[2] = value;
                    break;
            }
        }

        private void RefreshTowerKindAddions(List<int> levels)
        {
            for (var i = 0; i < 3; i++)
            {
                // Tower kinds are 1-based here, so levels[0] feeds kind 1, which is stored in slot
                // 0.
                RefreshKindAddition(i + 1, levels[i]);
            }
        }

        public void RefreshKindAddition(int towerKind, int level)
        {
            // Level 0 clears the slot without a config lookup; any other level selects the
            // addition row whose id is that level.
            if (level == 0)
            {
                kindAdditions[towerKind - 1] = 0;
                return; // 等级为0 废除
            }
            TowerAdditionAllDefine allItem = Config.Instance.GetTowerAdditionAllById(level);
            kindAdditions[towerKind - 1] = allItem.Addition;
        }
    }
}
