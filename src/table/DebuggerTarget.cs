/*
 * Sends tabtoy log messages to the Unity console with the level name as a prefix. Errors go to
 * LogError, Debug, Info and Warning go to Log, and any other level is dropped.
 */
using tabtoy;

namespace table
{
    public class DebuggerTarget : tabtoy.LogTarget
    {
        public override void WriteLog(LogLevel level, string msg)
        {
            msg = LogTarget.LevelToString(level) + msg;
            switch (level)
            {
                case LogLevel.Debug:
                case LogLevel.Info:
                case LogLevel.Warning:
                    UnityEngine.Debug.Log(msg);
                    break;
                case LogLevel.Error:
                    UnityEngine.Debug.LogError(msg);
                    break;
            }
        }
    }
}
