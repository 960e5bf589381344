/*
 * Looks up the Battle and UI layer indices once, on first use of the class.
 */
using UnityEngine;

namespace TDBattle
{
    public class BattleLayer
    {
        public static int battle;
        public static int ui;

        static BattleLayer()
        {
            battle = LayerMask.NameToLayer("Battle");
            ui = LayerMask.NameToLayer("UI");
        }
    }
}
