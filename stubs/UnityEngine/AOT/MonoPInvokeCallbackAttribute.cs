// Stand-in for the engine's AOT.MonoPInvokeCallbackAttribute, which the XLua wraps import.
using System;

namespace AOT
{
    /// <summary>
    /// Marks a static method that native code calls; the delegate type is the one it is called as.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
