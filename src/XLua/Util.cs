/*
 * Debug helpers that print through Lua's global print: DumpStack prints every stack slot, and Dump
 * prints one LuaBase object.
 */
using System;

namespace XLua
{
    public static class Util
    {
        public static void DumpStack(IntPtr L)
        {
            int top = LuaDLL.Lua.lua_gettop(L);

            LuaDLL.Lua.xlua_getglobal(L, "print");

            for (int i = 1; i <= top; i++)
            {
                LuaDLL.Lua.lua_pushvalue(L, i);
            }

            // pcall consumes print and the copies, so on success the original stack is left as it
            // was.
            LuaDLL.Lua.lua_pcall(L, top, 0, 0);
        }

        public static void Dump(IntPtr L, LuaBase obj)
        {
            LuaDLL.Lua.xlua_getglobal(L, "print");

            obj.push(L);

            LuaDLL.Lua.lua_pcall(L, 1, 0, 0);
        }
    }
}
