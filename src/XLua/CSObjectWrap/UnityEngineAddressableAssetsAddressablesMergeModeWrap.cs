/*
 * Exposes Addressables.MergeMode to Lua as a class table of four named values plus a __CastFrom
 * converter. __Register fills the class table and leaves the instance side empty. Lua code then
 * calls __CastFrom with either a number or a name to get the enum value pushed onto its stack.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class UnityEngineAddressableAssetsAddressablesMergeModeWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UnityEngine.AddressableAssets.Addressables.MergeMode);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // 5 is the four MergeMode values plus __CastFrom.
		    Utils.BeginClassRegister(type, L, null, 5, 0, 0);
			
			
			Utils.RegisterObject(L, translator, -4, "None", UnityEngine.AddressableAssets.Addressables.MergeMode.None);
			Utils.RegisterObject(L, translator, -4, "UseFirst", UnityEngine.AddressableAssets.Addressables.MergeMode.UseFirst);
			Utils.RegisterObject(L, translator, -4, "Union", UnityEngine.AddressableAssets.Addressables.MergeMode.Union);
			Utils.RegisterObject(L, translator, -4, "Intersection", UnityEngine.AddressableAssets.Addressables.MergeMode.Intersection);
			
			// __CastFrom is stored on the same class table as the values, so Lua reaches it
			// through the enum's table.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			// Only the first argument's Lua type is inspected. Numbers and strings are accepted,
			// and any other type, such as nil or a table, falls to the error branch.
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    translator.PushUnityEngineAddressableAssetsAddressablesMergeMode(L, (UnityEngine.AddressableAssets.Addressables.MergeMode)LuaAPI.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
			{
				// Names are tried in declaration order and must match exactly, so a lower-case
				// "union" matches none and ends in the error below.
				if(LuaAPI.xlua_is_eq_str(L, 1, "None"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesMergeMode(L, UnityEngine.AddressableAssets.Addressables.MergeMode.None);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "UseFirst"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesMergeMode(L, UnityEngine.AddressableAssets.Addressables.MergeMode.UseFirst);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Union"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesMergeMode(L, UnityEngine.AddressableAssets.Addressables.MergeMode.Union);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Intersection"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesMergeMode(L, UnityEngine.AddressableAssets.Addressables.MergeMode.Intersection);
				}
				else
				{
					// A string naming no member raises a Lua error rather than returning nil.
					return LuaAPI.luaL_error(L, "invalid string for UnityEngine.AddressableAssets.Addressables.MergeMode!");
				}
			}
			else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for UnityEngine.AddressableAssets.Addressables.MergeMode! Expect number or string, got + " + lua_type);
            }
			
			// One value, the converted MergeMode, is left for the caller.
			return 1;
        }
    }
}
