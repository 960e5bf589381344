/*
 * Exposes the UnityEngine.ColorGamut enum to Lua. __Register builds a class table that holds each
 * named value plus a __CastFrom converter. __CastFrom turns a Lua number or member name into a
 * ColorGamut pushed on the stack. No instance members are registered, so a ColorGamut value in Lua
 * carries no methods or properties from this class.
 */
using System;
using AOT;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    public class UnityEngineColorGamutWrap
    {
        public static void __Register(IntPtr L)
        {
            // The translator is looked up for this Lua state, so everything registered below
            // belongs to the state that called __Register.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // All four member counts are zero, and the matching end call passes null for every
            // table, so boxed ColorGamut values get no per-instance methods, getters or setters.
            Utils.BeginObjectRegister(typeof(UnityEngine.ColorGamut), L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(typeof(UnityEngine.ColorGamut), L, translator, null, null, null, null, null);

            // The field count 7 equals the six named values below plus __CastFrom.
            Utils.BeginClassRegister(typeof(UnityEngine.ColorGamut), L, null, 7, 0, 0);
            // Each entry is written into the table at stack index -4, counted from the stack top
            // as BeginClassRegister left it.
            Utils.RegisterObject(L, translator,-4, "sRGB", UnityEngine.ColorGamut.sRGB);
            Utils.RegisterObject(L, translator,-4, "Rec709", UnityEngine.ColorGamut.Rec709);
            Utils.RegisterObject(L, translator,-4, "Rec2020", UnityEngine.ColorGamut.Rec2020);
            Utils.RegisterObject(L, translator,-4, "DisplayP3", UnityEngine.ColorGamut.DisplayP3);
            Utils.RegisterObject(L, translator,-4, "HDR10", UnityEngine.ColorGamut.HDR10);
            Utils.RegisterObject(L, translator,-4, "DolbyHDR", UnityEngine.ColorGamut.DolbyHDR);
            
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(UnityEngine.ColorGamut), L, translator);
        }

        /// <summary>
        /// The attribute lets native Lua call this static method as a C function in AOT builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Only argument 1 is read, and any further arguments are ignored.
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast to the enum without a check, so a number that matches no
                // named member still yields a ColorGamut holding that number.
                translator.PushUnityEngineColorGamut(L, (UnityEngine.ColorGamut)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
	            // Names are tried in this fixed order, and the first match is pushed; for example,
	            // "HDR10" fails four comparisons before it matches.
	            if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "sRGB"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.sRGB);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Rec709"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.Rec709);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Rec2020"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.Rec2020);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "DisplayP3"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.DisplayP3);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "HDR10"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.HDR10);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "DolbyHDR"))
				{
					translator.PushUnityEngineColorGamut(L, UnityEngine.ColorGamut.DolbyHDR);
				}
                else
                {
                    // luaL_error raises a Lua error. Its return value is there only to satisfy the
                    // C# signature, and nothing is pushed.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.ColorGamut!");
                }
            }
            else
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.ColorGamut! Expect number or string, got + " + lua_type);
            }

            // One result, the pushed ColorGamut, is returned to Lua.
            return 1;
        }
    }
}
