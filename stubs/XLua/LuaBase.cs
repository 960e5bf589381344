// Stand-in for XLua's LuaBase: a C# handle on a Lua value held in the registry.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// Holds a registry reference to a Lua value of one LuaEnv until disposed.
    /// </summary>
    public abstract class LuaBase : IDisposable
    {
        protected int luaReference;
        protected LuaEnv luaEnv;
        bool disposed;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }

        /// <summary>
        /// Pushes the value onto the stack of L.
        /// </summary>
        internal virtual void push(IntPtr L)
        {
            LuaDLL.Lua.lua_getref(L, luaReference);
        }

        /// <summary>
        /// Releases the reference; nothing to do once the LuaEnv is closed.
        /// </summary>
        public void Dispose()
        {
            if (!disposed && luaEnv.L != IntPtr.Zero)
            {
                LuaDLL.Lua.State(luaEnv.L).Unref(LuaRegistry.Index, luaReference);
            }
            disposed = true;
        }
    }
}
