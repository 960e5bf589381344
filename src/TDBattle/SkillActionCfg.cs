/*
 * Defines the serializable skill-action settings edited in the Odin Inspector, where ShowIf
 * attributes show only the arguments that apply to the chosen type. Numeric settings are stored as
 * Variable, which returns a literal int or float or reads a named entry from a Blackboard. A
 * Blackboard keeps named int or float fields and resolves lookups by linear search. Its static
 * instance supplies the editor's dropdown of field names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Serialization;

namespace TDBattle
{
    [Serializable]
    public class FindArgs
    {
        public FindCenter findCenter;
        public UnitTargetFlags flags;
        public Variable range;
        public Variable count;
    }
    
    //增益效果
    [Serializable]
    public class BuffAttr
    {
        public BuffAttrType buffAttrType;
        /// <summary>
        /// Stun needs no magnitude, so value is hidden for it.
        /// </summary>
        [ShowIf("@buffAttrType != BuffAttrType.Stun")]
        public Variable value;
    }

    [Serializable]
    public class BuffArgs
    {
        public int id;
        public Variable duration;
        public List<BuffAttr> buffAttrs;
    }

    [Serializable]
    public class DamageWithRateArgs
    {
        public Variable rate;
    }
    [Serializable]
    public class DamageChainArgs
    {
        public Variable rate;
    }
    
    [Serializable]
    public class Variable
    {
        private Blackboard blackboard;
        public Blackboard BlackboardV { get => blackboard; set => blackboard = value; }

        public ValueType valueType;
        [ShowIf("valueType", ValueType.Int)]
        public int intV;
        [ShowIf("valueType", ValueType.Float)]
        public float floatV;
        [ShowIf("valueType", ValueType.BlackboardField),ValueDropdown("@Blackboard.GetBlackboardFields()")]
        public string value;

        public int GetIntValue()
        {
            if (valueType == ValueType.Float)
            {
                // The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
                return (int)floatV;
            }
            else if (valueType == ValueType.Int)
            {
                return intV;
            }
            else if (valueType == ValueType.BlackboardField)
            {
                return blackboard.GetBlackboardIntValue(this.value);
            }
            // Any other valueType yields 0.
            return 0;
        }
        
        public float GetFloatValue()
        {
            if (valueType == ValueType.Float)
            {
                return floatV;
            }
            else if (valueType == ValueType.Int)
            {
                return intV;
            }
            else if (valueType == ValueType.BlackboardField)
            {
                return blackboard.GetBlackboardFloatValue(this.value);
            }
            return 0;
        }
    }

    [Serializable]
    public class SkillActionCfg
    {
        public SkillTriggerTime skillTriggerTime;
        public TargetFinder targetFinder;
        public SkillActionType actionType;
        /// <summary>
        /// Focus reuses buffArgs, so the field shows for both AddBuff and Focus.
        /// </summary>
        [ShowIf("@actionType == SkillActionType.AddBuff || actionType == SkillActionType.Focus")]
        public BuffArgs buffArgs;
        [ShowIf("actionType", SkillActionType.DamageWithRate)]
        public DamageWithRateArgs damageWithRateArgs;
        [ShowIf("actionType", SkillActionType.DamageChain)]
        public DamageChainArgs damageChainArgs;
    }

    [Serializable]
    public class BlackboardField
    {
        public string name;
        public BlackboardFieldType fieldType;
        [ShowIf("fieldType", BlackboardFieldType.Int)]
        public int intValue;
        [ShowIf("fieldType", BlackboardFieldType.Float)]
        public float floatValue;
    }

    [Serializable]
    public class Blackboard
    {
        /// <summary>
        /// This static instance is read only by GetBlackboardFields to build the editor dropdown,
        /// so other code must set it for the list to appear.
        /// </summary>
        public static Blackboard instance;
        
        public List<BlackboardField> blackboardFields = new List<BlackboardField>();

        public float GetBlackboardFloatValue(string name)
        {
            // Linear search: with duplicate names the first match wins, and an unknown name
            // returns 0.
            for (int i = 0; i < blackboardFields.Count; i++)
            {
                if (blackboardFields[i].name == name)
                {
                    BlackboardField field = blackboardFields[i];
                    switch (field.fieldType)
                    {
                        case BlackboardFieldType.Int:
                            return field.intValue;
                        case BlackboardFieldType.Float:
                            return field.floatValue;
                    }
                }
            }
            return 0;
        }
        public int GetBlackboardIntValue(string name)
        {
            for (int i = 0; i < blackboardFields.Count; i++)
            {
                if (blackboardFields[i].name == name)
                {
                    BlackboardField field = blackboardFields[i];
                    switch (field.fieldType)
                    {
                        case BlackboardFieldType.Int:
                            return field.intValue;
                        case BlackboardFieldType.Float:
                            // Float fields are truncated, so 1.75 reads as 1.
                            return (int)field.floatValue;
                    }
                }
            }
            return 0;
        }
        
        /// <summary>
        /// Boxes the stored value and unboxes it as T, so T must match the stored type exactly;
        /// asking for float from an Int field throws InvalidCastException. An unknown name returns
        /// default(T).
        /// </summary>
        public T GetBlackboardValue<T>(string name, Func<BlackboardField, T> formulaFunc = null)
        {
            for (int i = 0; i < blackboardFields.Count; i++)
            {
                if (blackboardFields[i].name == name)
                {
                    BlackboardField field = blackboardFields[i];
                    switch (field.fieldType)
                    {
                        case BlackboardFieldType.Int:
                            return (T)(object)field.intValue;
                        case BlackboardFieldType.Float:
                            return (T)(object)field.floatValue;
                    }
                }
            }
            return default(T);
        }
        
        public static List<string> GetBlackboardFields()
        {
            if (instance == null)
            {
                BattleLog.Log("skillCfg install is null");
                // Returns null, not an empty list, when no instance is set.
                return null;
            }
            return instance.blackboardFields.Select(x => x.name).ToList();
        }
    }
}
