/*
 * Static analytics helpers that forward the launch event and category/action/label events to the
 * AndroidBridge singleton. LogRealtimeEvent uses the bridge's separate real-time send call.
 */
using NorvoBex.Api;
using NorvoBex.Platforms;

namespace NorvoBex.Api
{
    public class LogUtil
    {
        public static void LogLaunch()
        {
            AndroidBridge.Instance.LogLaunch();
        }

        public static void LogEvent(string category, string action, string label)
        {
            AndroidBridge.Instance.SendEvent(category, action, label);
        }

        public static void LogRealtimeEvent(string category, string action, string label)
        {
            AndroidBridge.Instance.SendRealTimeEvent(category, action, label);
        }
    }
}
