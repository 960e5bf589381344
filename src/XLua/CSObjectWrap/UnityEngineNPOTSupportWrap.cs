/*
 * Binds UnityEngine.NPOTSupport for Lua. __Register places its two named values and a __CastFrom
 * converter in a class table. __CastFrom maps a Lua integer or name to an NPOTSupport value on the
 * stack.
 */
using System;
using AOT;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    public class UnityEngineNPOTSupportWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // The object side is registered empty, with zero counts and null tables, so
            // NPOTSupport values have no Lua-visible instance members.
            Utils.BeginObjectRegister(typeof(UnityEngine.NPOTSupport), L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(typeof(UnityEngine.NPOTSupport), L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(typeof(UnityEngine.NPOTSupport), L, null, 4, 0, 0);
            // Only Restricted and Full are registered, so Lua sees just these two names as values
            // on the class table.
            Utils.RegisterObject(L, translator,-4, "Restricted", UnityEngine.NPOTSupport.Restricted);
            Utils.RegisterObject(L, translator,-4, "Full", UnityEngine.NPOTSupport.Full);
            
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(UnityEngine.NPOTSupport), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Any integer is cast directly, whether or not it matches Restricted or Full.
                translator.PushUnityEngineNPOTSupport(L, (UnityEngine.NPOTSupport)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
	            // The name is compared against Restricted first and then Full. Nothing else is
	            // accepted.
	            if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Restricted"))
				{
					translator.PushUnityEngineNPOTSupport(L, UnityEngine.NPOTSupport.Restricted);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Full"))
				{
					translator.PushUnityEngineNPOTSupport(L, UnityEngine.NPOTSupport.Full);
				}
                else
                {
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.NPOTSupport!");
                }
            }
            else
            {
                // Every other Lua type raises an error that reports the type it got.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.NPOTSupport! Expect number or string, got + " + lua_type);
            }

            // One result, the NPOTSupport value, is returned.
            return 1;
        }
    }
}
