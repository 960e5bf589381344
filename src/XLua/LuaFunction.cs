/*
 * Wraps a Lua function held by registry reference and calls it from C#. Every call method follows
 * one pattern. It records the stack top, loads the error handler from luaEnv.errorFuncRef, and
 * pushes the function and then its arguments. It runs lua_pcall with that handler and turns a
 * failure into a C# exception via ThrowExceptionFromError. It then reads any result through the
 * translator and resets the stack. The typed Action/Func overloads push arguments with PushByType.
 * Call takes an object array and returns every result.
 */
using System;

namespace XLua
{
    public class LuaFunction : LuaBase
    {
        public LuaFunction(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public void Action()
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            // lua_pcall takes this value as the handler's stack index. The final lua_settop(L,
            // oldTop) clears it along with everything else pushed here.
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            // The call takes 0 arguments and returns 0 results. A non-zero status means the
            // function raised an error, which is rethrown as a C# exception built from the stack
            // above oldTop.
            if (LuaDLL.Lua.lua_pcall(L, 0, 0, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            LuaDLL.Lua.lua_settop(L, oldTop);
        }

        public TResult Func<TResult>()
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
			LuaDLL.Lua.lua_getref(L, luaReference);
            if (LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            try
			{
				TResult ret;
			    // With one requested result, the return value sits at index -1. If conversion
			    // fails, the exception still passes through the finally, which restores the stack.
			    luaEnv.translator.Get(L, -1, out ret);
				return ret;
			} 
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				LuaDLL.Lua.lua_settop(L, oldTop);
			}
        }

        public void Action<T>(T a)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            // The argument is pushed after the function, because lua_pcall(L, 1, ...) expects the
            // function directly below its one argument.
            translator.PushByType(L, a);
            if (LuaDLL.Lua.lua_pcall(L, 1, 0, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            LuaDLL.Lua.lua_settop(L, oldTop);

        }

        public TResult Func<T, TResult>(T a)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
			LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushByType(L, a);
            if (LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            try
			{
				TResult ret;
			    translator.Get(L, -1, out ret);
				return ret;
			} 
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				LuaDLL.Lua.lua_settop(L, oldTop);
			}
        }


        public void Action<T1, T2>(T1 a1, T2 a2)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            // Arguments are pushed left to right, so a1 becomes the first Lua parameter.
            translator.PushByType(L, a1);
            translator.PushByType(L, a2);
            if (LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            LuaDLL.Lua.lua_settop(L, oldTop);
        }

        public TResult Func<T1, T2, TResult>(T1 a1, T2 a2)
        {
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            translator.PushByType(L, a1);
            translator.PushByType(L, a2);
            if (LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            try
			{
				TResult ret;
			    translator.Get(L, -1, out ret);
				return ret;
			} 
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				LuaDLL.Lua.lua_settop(L, oldTop);
			}
        }

        public object[] Call(object[] args, Type[] returnTypes)
        {
            int nArgs = 0;
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            int errFunc = LuaDLL.Lua.load_error_func(L, luaEnv.errorFuncRef);
            LuaDLL.Lua.lua_getref(L, luaReference);
            if (args != null)
            {
                nArgs = args.Length;
                for (int i = 0; i < args.Length; i++)
                {
                    // PushAny chooses the Lua form from each argument's runtime type.
                    translator.PushAny(L, args[i]);
                }
            }
            // -1 is LUA_MULTRET, so every value the function returns stays on the stack.
            if (LuaDLL.Lua.lua_pcall(L, nArgs, -1, errFunc) != 0)
            {
                luaEnv.ThrowExceptionFromError(oldTop);
            }
            // Removing the handler shifts the results down so they start right after oldTop, where
            // popValues is told to begin. For example, with oldTop 3 and the handler at 4, two
            // results at 5 and 6 move to 4 and 5.
            LuaDLL.Lua.lua_remove(L, errFunc);
            if (returnTypes != null)
            {
                return translator.popValues(L, oldTop, returnTypes);
            }
            else
            {
                return translator.popValues(L, oldTop);
            }
        }

        public object[] Call(params object[] args)
        {
            // Calling with no arguments or with a null array both run the function with zero
            // arguments.
            return Call(args, null);
        }

        public T Cast<T>()
        {
            // Only delegate types are accepted, for example Cast<Action<int>>(). The translator
            // then converts the function at the stack top into T.
            if (!typeof(T).IsSubclassOf(typeof(System.Delegate)))
				throw new InvalidOperationException(typeof(T).Name + " is not a delegate type");
            IntPtr L = luaEnv.L;
            ObjectTranslator translator = luaEnv.translator;
            this.push(L);
            T ret = (T)translator.GetObject(L, -1, typeof(T));
            // This pops the pushed function, so the stack is back to its size on entry.
            LuaDLL.Lua.lua_pop(luaEnv.L, 1);
            return ret;
        }

        public void SetEnv(LuaTable env)
        {
            IntPtr L = luaEnv.L;
            int oldTop = LuaDLL.Lua.lua_gettop(L);
            this.push(L);
            env.push(L);
            // lua_setfenv pops env and makes it the function's environment, so the globals it
            // reads or writes resolve in that table. lua_settop then drops the function copy.
            LuaDLL.Lua.lua_setfenv(L, -2);
            LuaDLL.Lua.lua_settop(L, oldTop);
        }

        internal override void push(IntPtr L)
        {
            LuaDLL.Lua.lua_getref(L, luaReference);
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}
