/*
 * Describes how a skill picks targets; findArgs is shown and used only for the Find type.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

namespace TDBattle
{
    [Serializable]
    public class TargetFinder
    {
        public FindTargetType findTargetType;
        [ShowIf("findTargetType",FindTargetType.Find)]
        public FindArgs findArgs;
    }
}
