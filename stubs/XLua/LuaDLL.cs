// Stand-in for XLua's LuaDLL (the Lua C API calls that the project's XLua files make, handed to
// KeraLua, native Lua 5.4) and its LuaTypes.
using System;
using System.Text;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// The type of a Lua value, with Lua's numbers.
    /// </summary>
    public enum LuaTypes
    {
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
    }
}

namespace XLua.LuaDLL
{
    /// <summary>
    /// A C# function that Lua calls. It reads its arguments from the stack, pushes its results and
    /// returns their count; a Lua error is reported by returning Lua.luaL_error.
    /// </summary>
    public delegate int lua_CSFunction(IntPtr L);

    /// <summary>
    /// The C API calls, each on the KeraLua state that owns L (the main state or one of its threads).
    /// </summary>
    public static class Lua
    {
        /// <summary>
        /// What luaL_error returns: the C# function has left its message on the stack and the
        /// trampoline that called it raises it on the Lua side.
        /// </summary>
        internal const int ErrorResult = -1;

        internal static KeraLua.Lua State(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L)
        {
            return State(L).GetTop();
        }

        public static void lua_settop(IntPtr L, int newTop)
        {
            State(L).SetTop(newTop);
        }

        public static void lua_pop(IntPtr L, int amount)
        {
            State(L).Pop(amount);
        }

        public static void lua_pushvalue(IntPtr L, int index)
        {
            State(L).PushCopy(index);
        }

        public static void lua_remove(IntPtr L, int index)
        {
            State(L).Remove(index);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return (int)State(L).PCall(nArgs, nResults, errfunc);
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)(int)State(L).Type(index);
        }

        /// <summary>
        /// Pushes the value held under a registry reference.
        /// </summary>
        public static void lua_getref(IntPtr L, int reference)
        {
            State(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        /// <summary>
        /// Pops a table and makes it the environment of the function at index: the function's _ENV
        /// upvalue (upvalue 1 when the name is unknown) gets a cell of its own holding the table, so
        /// the functions that shared the old cell keep their globals. Returns 0, the table popped,
        /// when the function has no upvalue.
        /// </summary>
        public static int lua_setfenv(IntPtr L, int index)
        {
            KeraLua.Lua state = State(L);
            index = state.AbsIndex(index);
            int upvalue = 1;
            for (int i = 1; ; i++)
            {
                string name = state.GetUpValue(index, i);
                if (name == null)
                {
                    if (i == 1)
                    {
                        state.Pop(1);
                        return 0;
                    }
                    break;
                }
                state.Pop(1);
                if (name == "_ENV")
                {
                    upvalue = i;
                    break;
                }
            }
            state.RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).envCellRef);
            state.Insert(-2);
            state.Call(1, 1);
            state.UpValueJoin(index, upvalue, -1, 1);
            state.Pop(1);
            return 1;
        }

        /// <summary>
        /// Pushes the error handler held under reference and returns its stack index, for lua_pcall.
        /// </summary>
        public static int load_error_func(IntPtr L, int reference)
        {
            KeraLua.Lua state = State(L);
            state.RawGetInteger(LuaRegistry.Index, reference);
            return state.GetTop();
        }

        public static int xlua_getglobal(IntPtr L, string name)
        {
            State(L).GetGlobal(name);
            return 0;
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)State(L).ToInteger(index);
        }

        /// <summary>
        /// Whether the string at index equals str (UTF-8 bytes).
        /// </summary>
        public static bool xlua_is_eq_str(IntPtr L, int index, string str)
        {
            KeraLua.Lua state = State(L);
            if (state.Type(index) != LuaType.String)
            {
                return false;
            }
            return state.ToBuffer(index, false).AsSpan().SequenceEqual(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// Leaves message on the stack and returns ErrorResult; the C# function returns that to its
        /// trampoline, which raises the error once it is back on the Lua side, so no longjmp crosses
        /// .NET frames.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            State(L).PushBuffer(Encoding.UTF8.GetBytes(message));
            return ErrorResult;
        }
    }
}
