/*
 * Exposes the UnityEngine.CubemapFace enum to Lua. __Register leaves the instance side empty, then
 * fills a class table with the seven named values and a __CastFrom function. __CastFrom turns a
 * Lua number, or one of those seven names, into a CubemapFace that it pushes back onto the Lua
 * stack, and raises a Lua error for any other input.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

using XLua;
using System;


namespace XLua.CSObjectWrap
{
    public class UnityEngineCubemapFaceWrap
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// No per-instance members are added, so the object half is opened with zero counts and
			// closed with null callbacks before the class half is opened.
			Utils.BeginObjectRegister(typeof(UnityEngine.CubemapFace), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.CubemapFace), L, translator, null, null, null,
			    null, null);
		// The 8 equals the seven constants below plus __CastFrom, and every registration that
		// follows sits before EndClassRegister.
		Utils.BeginClassRegister(typeof(UnityEngine.CubemapFace), L, null, 8, 0, 0);
			// Each constant is written through the same relative index -4, which only reaches the
			// same table if each RegisterObject call leaves the stack height as it found it.
			Utils.RegisterObject(L, translator, -4, "Unknown", UnityEngine.CubemapFace.Unknown);
			Utils.RegisterObject(L, translator, -4, "PositiveX", UnityEngine.CubemapFace.PositiveX);
			Utils.RegisterObject(L, translator, -4, "NegativeX", UnityEngine.CubemapFace.NegativeX);
			Utils.RegisterObject(L, translator, -4, "PositiveY", UnityEngine.CubemapFace.PositiveY);
			Utils.RegisterObject(L, translator, -4, "NegativeY", UnityEngine.CubemapFace.NegativeY);
			Utils.RegisterObject(L, translator, -4, "PositiveZ", UnityEngine.CubemapFace.PositiveZ);
			Utils.RegisterObject(L, translator, -4, "NegativeZ", UnityEngine.CubemapFace.NegativeZ);
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(UnityEngine.CubemapFace), L, translator);
        }
		
		
        /// <summary>
        /// The attribute lets this static method be handed to native Lua as a callback on
        /// ahead-of-time compiled platforms.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast with no range check, so a number such as 99 still yields a
                // CubemapFace, just not one of the named members.
                translator.PushUnityEngineCubemapFace(L, (UnityEngine.CubemapFace)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                
                if(LuaAPI.xlua_is_eq_str(L, 1, "Unknown")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.Unknown);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PositiveX")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.PositiveX);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "NegativeX")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.NegativeX);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PositiveY")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.PositiveY);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "NegativeY")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.NegativeY);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PositiveZ")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.PositiveZ);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "NegativeZ")) {
                    translator.PushUnityEngineCubemapFace(L, UnityEngine.CubemapFace.NegativeZ);
                }
                else {
                    return LuaAPI.luaL_error(L, "invalid string for UnityEngine.CubemapFace!");
                }
                
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for UnityEngine.CubemapFace! Expect number or string, got + " + lua_type);
            }
            

            return 1;
        }
        
        
    }
}
