// Stand-in for the tabtoy runtime: the log levels, the log target that table code derives from,
// and the logger that the generated Config writes its loading problems to.
using System.Collections.Generic;

namespace tabtoy
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
    }

    /// <summary>
    /// Receives every line a Logger writes.
    /// </summary>
    public abstract class LogTarget
    {
        public abstract void WriteLog(LogLevel level, string msg);

        /// <summary>
        /// The prefix put before a line of the given level, e.g. "[Error] ".
        /// </summary>
        public static string LevelToString(LogLevel level)
        {
            return "[" + level + "] ";
        }
    }

    /// <summary>
    /// Passes each line to all its targets, in the order they were added.
    /// </summary>
    public class Logger
    {
        private List<LogTarget> targets = new List<LogTarget>();

        public void AddTarget(LogTarget target)
        {
            targets.Add(target);
        }

        public void ErrorLine(string format, params object[] args)
        {
            var msg = string.Format(format, args);
            foreach (var target in targets)
            {
                target.WriteLog(LogLevel.Error, msg);
            }
        }
    }
}
