/*
 * Thin wrappers over Unity's Debug logging.
 */
using UnityEngine;

namespace TDBattle
{
    public static class BattleLog
    {
        /// <summary>
        /// Joins the arguments with a space after each one, trailing space included; a null
        /// argument adds an empty string.
        /// </summary>
        public static void Log(params object[] args)
        {
            string msg = "";
            for (int i = 0; i < args.Length; i++)
            {
                msg += args[i] + " ";
            }
            Debug.Log(msg);
        }
        public static void LogFormat(string format, params object[] args)
        {
            Debug.LogFormat(format, args);
        }
        public static void LogError(params object[] args)
        {
            string msg = "";
            for (int i = 0; i < args.Length; i++)
            {
                msg += args[i] + " ";
            }
            Debug.LogError(msg);
        }
        public static void LogErrorFormat(string format, params object[] args)
        {
            Debug.LogErrorFormat(format, args);
        }
    }
}
