/*
 * Publishes UnityEngine.SkinQuality to Lua as a class table of four named values and __CastFrom.
 * __CastFrom reads argument 1 as either an integer or a member name and pushes the matching
 * SkinQuality through the translator. If neither form fits, it raises a Lua error.
 */
using System;
using AOT;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    public class UnityEngineSkinQualityWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Zero counts here and null tables at the end leave SkinQuality values without
            // instance methods or accessors in Lua.
            Utils.BeginObjectRegister(typeof(UnityEngine.SkinQuality), L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(typeof(UnityEngine.SkinQuality), L, translator, null, null, null, null, null);

            // The field count 5 equals the four named values plus __CastFrom.
            Utils.BeginClassRegister(typeof(UnityEngine.SkinQuality), L, null, 5, 0, 0);
            Utils.RegisterObject(L, translator,-4, "Auto", UnityEngine.SkinQuality.Auto);
            Utils.RegisterObject(L, translator,-4, "Bone1", UnityEngine.SkinQuality.Bone1);
            Utils.RegisterObject(L, translator,-4, "Bone2", UnityEngine.SkinQuality.Bone2);
            Utils.RegisterObject(L, translator,-4, "Bone4", UnityEngine.SkinQuality.Bone4);
            
			// __CastFrom goes into the same class table at index -4 as the values above.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(UnityEngine.SkinQuality), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Integers are cast with no range check, so a number outside the four named values
                // still produces a SkinQuality.
                translator.PushUnityEngineSkinQuality(L, (UnityEngine.SkinQuality)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
	            // Names are tested in order Auto, Bone1, Bone2, Bone4. For example, "Bone4"
	            // matches only after three failed comparisons.
	            if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Auto"))
				{
					translator.PushUnityEngineSkinQuality(L, UnityEngine.SkinQuality.Auto);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Bone1"))
				{
					translator.PushUnityEngineSkinQuality(L, UnityEngine.SkinQuality.Bone1);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Bone2"))
				{
					translator.PushUnityEngineSkinQuality(L, UnityEngine.SkinQuality.Bone2);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Bone4"))
				{
					translator.PushUnityEngineSkinQuality(L, UnityEngine.SkinQuality.Bone4);
				}
                else
                {
                    // An unrecognised name raises a Lua error, and nothing is pushed.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.SkinQuality!");
                }
            }
            else
            {
                // Types other than number and string raise a Lua error that includes the type
                // received.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.SkinQuality! Expect number or string, got + " + lua_type);
            }

            // Returning 1 hands the single pushed SkinQuality back to Lua.
            return 1;
        }
    }
}
