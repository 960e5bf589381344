// Stand-in for XLua's LuaEnv: a Lua 5.4 state (KeraLua) with the CS table and the generated wraps.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// A Lua error that reached C#; the message is Lua's, with its stack traceback.
    /// </summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// One Lua state with the standard libraries, a global CS table holding every wrap in
    /// XLua.CSObjectWrap (CS.UnityEngine.TextureFormat, CS.BattleRecord.RecordType, ...), and its
    /// ObjectTranslator.
    /// </summary>
    public class LuaEnv : IDisposable
    {
        /// <summary>
        /// The __Register methods of the wraps, found once.
        /// </summary>
        static readonly MethodInfo[] wrapRegisters = typeof(LuaEnv).Assembly.GetTypes()
            .Where(type => type.Namespace == "XLua.CSObjectWrap")
            .OrderBy(type => type.FullName)
            .Select(type => type.GetMethod("__Register", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(IntPtr) }, null))
            .Where(method => method != null)
            .ToArray();

        KeraLua.Lua state;

        /// <summary>
        /// The main state; zero once disposed.
        /// </summary>
        public IntPtr L { get; private set; }

        public readonly ObjectTranslator translator;

        /// <summary>
        /// Registry reference of the error handler (debug.traceback), for lua_pcall.
        /// </summary>
        internal readonly int errorFuncRef;

        public LuaEnv()
        {
            state = new KeraLua.Lua(true);
            L = state.Handle;
            state.NewTable();
            state.SetGlobal("CS");
            state.GetGlobal("debug");
            state.GetField(-1, "traceback");
            errorFuncRef = state.Ref(LuaRegistry.Index);
            state.Pop(1);
            translator = new ObjectTranslator(this, L);
            ObjectTranslatorPool.Instance.Add(L, translator);
            foreach (MethodInfo register in wrapRegisters)
            {
                register.Invoke(null, new object[] { L });
            }
        }

        /// <summary>
        /// Runs chunk and returns its results, null when there are none. A syntax or run-time error
        /// throws LuaException.
        /// </summary>
        public object[] DoString(string chunk)
        {
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, errorFuncRef);
            if (state.LoadBuffer(Encoding.UTF8.GetBytes(chunk), "chunk") != LuaStatus.OK)
            {
                ThrowExceptionFromError(oldTop);
            }
            if (LuaDLL.Lua.lua_pcall(L, 0, -1, errFunc) != 0)
            {
                ThrowExceptionFromError(oldTop);
            }
            LuaDLL.Lua.lua_remove(L, errFunc);
            return translator.popValues(L, oldTop);
        }

        /// <summary>
        /// Takes the error value at the top, restores the stack to oldTop and throws it as a
        /// LuaException.
        /// </summary>
        internal void ThrowExceptionFromError(int oldTop)
        {
            object error = translator.GetObject(L, -1, typeof(object));
            LuaDLL.Lua.lua_settop(L, oldTop);
            (error as LuaBase)?.Dispose();
            throw new LuaException(error == null ? "unknown Lua error" : error.ToString());
        }

        /// <summary>
        /// Closes the state; the C# objects it held are let go.
        /// </summary>
        public void Dispose()
        {
            if (state == null)
            {
                return;
            }
            state.Close();
            ObjectTranslatorPool.Instance.Remove(L);
            state = null;
            L = IntPtr.Zero;
        }
    }
}
