/*
 * Logs the launch event once per process; isInit is static, so repeated Initialize calls do
 * nothing.
 */
namespace NorvoBex.Api
{
    public class YZSDKInitializeHelper
    {
        private static bool isInit;

        public static void Initialize()
        {
            if (!isInit)
            {
                LogUtil.LogLaunch();
                isInit = true;
            }
        }
    }
}
