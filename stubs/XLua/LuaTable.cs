// Stand-in for XLua's LuaTable: reads of a Lua table from C#.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// A Lua table. Reads honour metamethods and run protected, so a Lua error in one becomes a
    /// LuaException.
    /// </summary>
    public class LuaTable : LuaBase
    {
        public LuaTable(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        /// <summary>
        /// value = this[key], converted to TValue (a function to a delegate type, a table to
        /// LuaTable, nil to the default).
        /// </summary>
        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            value = Read<TValue>(luaEnv.translator.indexRef, key);
        }

        /// <summary>
        /// The value at a dotted path, e.g. "audio.bgm" is this.audio.bgm; indexing a missing part
        /// is a Lua error.
        /// </summary>
        public T GetInPath<T>(string path)
        {
            return Read<T>(luaEnv.translator.pathRef, path);
        }

        /// <summary>
        /// Calls action(i, this[i]) for i from 1 to the table's length.
        /// </summary>
        public void IPairs<TValue>(Action<int, TValue> action)
        {
            IntPtr L = luaEnv.L;
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            int oldTop = state.GetTop();
            push(L);
            long count = state.RawLen(-1);
            state.SetTop(oldTop);
            for (int i = 1; i <= count; i++)
            {
                TValue value;
                push(L);
                state.RawGetInteger(-1, i);
                try
                {
                    luaEnv.translator.Get(L, -1, out value);
                }
                finally
                {
                    state.SetTop(oldTop);
                }
                action(i, value);
            }
        }

        /// <summary>
        /// Calls the translator's Lua helper (held under helperRef) with this table and arg.
        /// </summary>
        T Read<T>(int helperRef, object arg)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, helperRef);
            push(L);
            translator.PushAny(L, arg);
            if (LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            try
            {
                T value;
                translator.Get(L, -1, out value);
                return value;
            }
            finally
            {
                LuaDLL.Lua.lua_settop(L, oldTop);
            }
        }
    }
}
