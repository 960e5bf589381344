// Stand-in for XLua's attributes: the marks the project's files put on wraps and fields.
using System;

namespace XLua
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

    /// <summary>
    /// Marks a delegate (or a member of a delegate type) that a Lua function is bound to.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }
}
