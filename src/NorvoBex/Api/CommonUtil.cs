/*
 * Static pass-throughs that forward debug mode, test devices and log lines to the AndroidBridge
 * singleton, with no checks or state of their own.
 */
using NorvoBex.Platforms;

namespace NorvoBex.Api
{
    public class CommonUtil
    {
        public static void SetDebugMode(bool isModeEnable, string logTag)
        {
            AndroidBridge.Instance.SetDebugMode(isModeEnable,logTag);
        }

        public static void SetFbTestDevice(string testDevice)
        {
            AndroidBridge.Instance.SetFBTestDevice(testDevice);
        }

        public static void SetAdmobTestDevice(string testDevice)
        {
            AndroidBridge.Instance.SetAdmobTestDevice(testDevice);
        }

        public static void PrintLog(string msg)
        {
            // The button's ad callbacks log through here.
            AndroidBridge.Instance.PrintLog(msg);
        }
    }
}
