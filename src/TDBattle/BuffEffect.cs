/*
 * Turns a unit's active buffs into visual effects and keeps the view in step with them. Collect
 * maps buffs to effect config rows, drops rows outranked within their effect type and expands each
 * remaining row into colour and attached-model entries. Diff compares the last collected list with
 * the new one and tags entries Add or Remove, and Patch applies those tags to the unit view.
 * BuffMgr holds the buffs and the last list, adds buffs according to each definition's rule and
 * reruns Collect, Diff and Patch whenever its buff set changes.
 */
using System.Collections.Generic;
using table;
using UnityEngine;
using System.Linq;

namespace TDBattle
{
    /// <summary>
    /// One visual effect on a unit: a tint for SetColor or a pooled model under an attach point for
    /// AttachModel, with effState telling Patch whether to add or remove it.
    /// </summary>
    public struct EffectInfo: System.IEquatable<EffectInfo>
    {
        public EffectType effectType;
        public Color color;
        public string effModel;
        public AttachPos attachPos;
        public EffectState effState;

        public EffectInfo(EffectInfo other)
        {
            effectType = other.effectType;
            color = other.color;
            effModel = other.effModel;
            attachPos = other.attachPos;
            effState = other.effState;
        }

        /// <summary>
        /// Compares only the fields that matter for the type and ignores effState, so entries match
        /// by what they show rather than by their tag. Any other effect type never compares equal.
        /// </summary>
        public bool Equals(EffectInfo other)
        {
            if (effectType != other.effectType)
            {
                return false;
            }

            switch (effectType)
            {
                case EffectType.SetColor:
                    return color == other.color;
                case EffectType.AttachModel:
                    return effModel == other.effModel && attachPos == other.attachPos;
            }

            return false;
        }
    }
    public class BuffEffect
    {
        public static List<EffectInfo> Collect(IEnumerable<Buff> buffs)
        {
            var effectIds = new List<int>();
            foreach (var buff in buffs)
            {
                var effId = buff.buffDef.EffectId;
                // Ids are kept in buff order without duplicates; 0 means the buff has no effect.
                if (effId != 0 && !effectIds.Contains(effId))
                {
                    effectIds.Add(effId);
                }
            }

            // Walks backwards so RemoveAt does not shift ids still to be checked.
            for (var i = effectIds.Count - 1; i >= 0; i--)
            {
                var effectDefine = Config.Instance.GetEffectById(effectIds[i]);
                var otherHasHighPriority = false;
                // Only ids earlier in the list are compared: for [A type 1 priority 5, B type 1
                // priority 3, C type 2], B is dropped because A comes before it, leaving [A, C].
                for (var j = i - 1; j >= 0; j--)
                {
                    var otherEffectDefine = Config.Instance.GetEffectById(effectIds[j]);
                    if (otherEffectDefine.Type == effectDefine.Type && otherEffectDefine.Priority > effectDefine.Priority)
                    {
                        otherHasHighPriority = true;
                        break;
                    }
                }

                if (otherHasHighPriority)
                {
                    effectIds.RemoveAt(i);
                }
            }

            var effectInfos = new List<EffectInfo>();
            foreach (var effectId in effectIds)
            {
                var effectDefine = Config.Instance.GetEffectById(effectId);
                // One row may yield both a colour entry and a model entry.
                if (!string.IsNullOrEmpty(effectDefine.EffectColor))
                {
                    effectInfos.Add(new EffectInfo
                    {
                        effectType = EffectType.SetColor,
                        color = BattleFunc.ToColor(effectDefine.EffectColor)
                    });
                }
                
                if (!string.IsNullOrEmpty(effectDefine.EffectModel))
                {
                    effectInfos.Add(new EffectInfo
                    {
                        effectType = EffectType.AttachModel,
                        effModel = effectDefine.EffectModel,
                        attachPos = effectDefine.AttachPos,
                    });
                }
            }

            // Distinct uses the default comparer, which picks up the IEquatable Equals above.
            return effectInfos.Distinct().ToList();
        }

        public static List<EffectInfo> Diff(List<EffectInfo> oldEffs, List<EffectInfo> newEffs)
        {
            // With no earlier list, as on a BuffMgr's first refresh, every entry is an Add.
            if (oldEffs == null)
            {
                var result = new List<EffectInfo>();
                foreach (var newEff in newEffs)
                {
                    result.Add(new EffectInfo
                    {
                        effectType = newEff.effectType,
                        color = newEff.color,
                        effModel = newEff.effModel,
                        attachPos = newEff.attachPos,
                        effState = EffectState.Add
                    });
                }
                return result;
            }

            var effectInfos = new List<EffectInfo>();
            foreach (var oldEff in oldEffs)
            {
                // Entries are compared with the Equals above, so a colour entry with a different
                // colour counts as removed and its replacement as added.
                if (!newEffs.Contains(oldEff))
                {
                    var eff = new EffectInfo(oldEff) {effState = EffectState.Remove};
                    effectInfos.Add(eff);
                }
            }

            // A removed color resets the view to white, so the colors that stay are set again.
            var colorRemoved = effectInfos.Exists(eff => eff.effectType == EffectType.SetColor);
            foreach (var newEff in newEffs)
            {
                // Removes are listed before adds, so Patch resets to white first and then applies
                // the colour that remains.
                if (!oldEffs.Contains(newEff) || colorRemoved && newEff.effectType == EffectType.SetColor)
                {
                    var eff = new EffectInfo(newEff) {effState = EffectState.Add};
                    effectInfos.Add(eff);
                }
            }

            return effectInfos;
        }

        public static void Patch(UnitView unitView, List<EffectInfo> effectInfos)
        {
            foreach (var effectInfo in effectInfos)
            {
                switch (effectInfo.effectType)
                {
                    case EffectType.SetColor:
                        // Removing a color resets it to white; Diff lists the colors that stay
                        // after it, so the order of entries in the list decides the final color.
                        unitView.SetColor(effectInfo.effState == EffectState.Add ? effectInfo.color : Color.white);
                        break;
                    case EffectType.AttachModel:
                        if (effectInfo.effState == EffectState.Add)
                        {
                            var tr = unitView.GetAttachTr(effectInfo.attachPos);
                            // The spawned object is named after its model so the Remove branch can
                            // find it under the same attach point by name.
                            var go = EzPool.Spawn(effectInfo.effModel, tr);
                            go.name = effectInfo.effModel;
                            go.transform.localPosition = Vector3.zero;
                            Util.SetChildrenLayer(go, BattleLayer.battle);
                        }
                        else
                        {
                            var effectGo = unitView.GetAttachTr(effectInfo.attachPos).Find(effectInfo.effModel).gameObject;
                            // The model goes back to the pool under the battle's pool root.
                            EzPool.Despawn(effectGo, unitView.unit.battle.poolRoot);
                        }
                        break;
                }
            }
        }
    }

    public class BuffMgr
    {
        /// <summary>
        /// Also holds buffs already marked dead until Update removes them.
        /// </summary>
        private List<Buff> buffs = new List<Buff>();
        private Battle battle;
        private Unit unit;
        private List<EffectInfo> effectList;

        public BuffMgr(Unit unit)
        {
            this.unit = unit;
            this.battle = unit.battle;
        }

        public Buff AddBuff(Unit source, BuffArgs buffArgs)
        {
            var buffDef = Config.Instance.GetBuffById(buffArgs.id);

            foreach (var buff in buffs)
            {
                // Only a live buff with the same add rule and buff type counts as a match.
                if (buff.IsDead || buff.buffDef.AddRule != buffDef.AddRule || buff.buffDef.BuffType != buffDef.BuffType)
                {
                    continue;
                }

                // Under Normal a higher-priority match blocks the new buff; otherwise the loop
                // goes on, and if no match blocks it a new buff is added alongside the existing
                // ones.
                if (buffDef.AddRule == AddRule.Normal)
                {
                    // 如果后来的相同类型buff优先级低 则不添加
                    if (buff.buffDef.Priority > buffDef.Priority)
                        return null;
                }

                // For the other rules the first match decides: Replace destroys it and adds a new
                // buff, Overlay adds a stack and ResetTime restarts its duration; the latter two
                // return the existing buff.
                switch (buffDef.AddRule)
                {
                    case AddRule.Replace:
                        buff.Destroy();
                        return AddNewBuff(source, buffArgs);
                    case AddRule.Overlay:
                        buff.AddOverlay();
                        return buff;
                    case AddRule.ResetTime:
                        buff.ResetTime();
                        return buff;
                    default:
                        break;
                }
            }

            return AddNewBuff(source, buffArgs);
        }

        private Buff AddNewBuff(Unit source, BuffArgs buffArgs)
        {
            var buff = new Buff(unit, source, buffArgs);
            buffs.Add(buff);
            RefreshEffect();
            return buff;
        }

        public void Update()
        {
            // Buffs marked dead by their timer or by RemoveBuff are removed here, and effects are
            // only recomputed when something was removed.
            if(buffs.RemoveAll(buff => buff.IsDead) > 0)
                RefreshEffect();
        }

        private void RefreshEffect()
        {
            var oldEffs = effectList;
            var newEffs = BuffEffect.Collect(buffs);
            var diffEffs = BuffEffect.Diff(oldEffs, newEffs);
            BuffEffect.Patch(unit.view, diffEffs);
            // Kept so the next refresh can diff against what is shown now.
            effectList = newEffs;
        }

        public void RemoveBuff(int buffId)
        {
            foreach (var buff in buffs)
            {
                // Every buff with that id is destroyed; removal from the list waits for Update.
                if (buff.buffDef.Id == buffId)
                {
                    buff.Destroy();
                }
            }
        }

        public void ClearBuffEffect()
        {
            // Diffing against an empty list turns every shown entry into a Remove, stripping
            // colours and models from the view.
            var diffEffs = BuffEffect.Diff(effectList, new List<EffectInfo>());
            BuffEffect.Patch(unit.view, diffEffs);
        }
    }
}
