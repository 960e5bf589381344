/*
 * Makes UnityEngine.ColorSpace reachable from Lua as a class table that holds its three named
 * values and __CastFrom. __CastFrom converts a Lua number or member name into a ColorSpace on the
 * stack. __Register has to run on a Lua state before Lua code there can read these entries.
 */
using System;
using AOT;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    public class UnityEngineColorSpaceWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The zero counts and null tables register no instance members for ColorSpace values.
            Utils.BeginObjectRegister(typeof(UnityEngine.ColorSpace), L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(typeof(UnityEngine.ColorSpace), L, translator, null, null, null, null, null);

            // The field count 4 equals the three named values plus __CastFrom.
            Utils.BeginClassRegister(typeof(UnityEngine.ColorSpace), L, null, 4, 0, 0);
            Utils.RegisterObject(L, translator,-4, "Uninitialized", UnityEngine.ColorSpace.Uninitialized);
            Utils.RegisterObject(L, translator,-4, "Gamma", UnityEngine.ColorSpace.Gamma);
            Utils.RegisterObject(L, translator,-4, "Linear", UnityEngine.ColorSpace.Linear);
            
			// __CastFrom is stored in the same class table as the values, so Lua reaches it as a
			// field of the type.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(UnityEngine.ColorSpace), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The number is cast without a range check; for example, 5 becomes (ColorSpace)5
                // even though only three names are registered.
                translator.PushUnityEngineColorSpace(L, (UnityEngine.ColorSpace)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
	            // A string must equal one of the three names. Any other string reaches the error
	            // branch below.
	            if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Uninitialized"))
				{
					translator.PushUnityEngineColorSpace(L, UnityEngine.ColorSpace.Uninitialized);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Gamma"))
				{
					translator.PushUnityEngineColorSpace(L, UnityEngine.ColorSpace.Gamma);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Linear"))
				{
					translator.PushUnityEngineColorSpace(L, UnityEngine.ColorSpace.Linear);
				}
                else
                {
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.ColorSpace!");
                }
            }
            else
            {
                // Nil, booleans, tables and every other type besides number and string end here
                // with a Lua error that names the type.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.ColorSpace! Expect number or string, got + " + lua_type);
            }

            // Exactly one value, the converted ColorSpace, is left as the result.
            return 1;
        }
    }
}
