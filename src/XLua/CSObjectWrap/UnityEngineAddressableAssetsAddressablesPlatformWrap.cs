/*
 * Exposes the AddressablesPlatform enum to Lua. __Register publishes eleven platform values by
 * name on a class table, alongside a __CastFrom function. __CastFrom accepts a Lua number, which
 * is cast directly, or a string, which is checked against each name in turn. Either way it pushes
 * the resulting enum through the translator for this Lua state, and it raises a Lua error for
 * anything else. The instance-side registration declares no members, so all behaviour sits on the
 * class table.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class UnityEngineAddressableAssetsAddressablesPlatformWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UnityEngine.AddressableAssets.AddressablesPlatform);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // 12 covers the eleven platform values plus __CastFrom registered below. Adjust it
		    // together with the field list.
		    Utils.BeginClassRegister(type, L, null, 12, 0, 0);
			
			
			// Each value is stored under its exact spelling, such as "iOS" or "PS4", and Lua code
			// must use these spellings.
			Utils.RegisterObject(L, translator, -4, "Unknown", UnityEngine.AddressableAssets.AddressablesPlatform.Unknown);
			Utils.RegisterObject(L, translator, -4, "Windows", UnityEngine.AddressableAssets.AddressablesPlatform.Windows);
			Utils.RegisterObject(L, translator, -4, "OSX", UnityEngine.AddressableAssets.AddressablesPlatform.OSX);
			Utils.RegisterObject(L, translator, -4, "Linux", UnityEngine.AddressableAssets.AddressablesPlatform.Linux);
			Utils.RegisterObject(L, translator, -4, "PS4", UnityEngine.AddressableAssets.AddressablesPlatform.PS4);
			Utils.RegisterObject(L, translator, -4, "Switch", UnityEngine.AddressableAssets.AddressablesPlatform.Switch);
			Utils.RegisterObject(L, translator, -4, "XboxOne", UnityEngine.AddressableAssets.AddressablesPlatform.XboxOne);
			Utils.RegisterObject(L, translator, -4, "WebGL", UnityEngine.AddressableAssets.AddressablesPlatform.WebGL);
			Utils.RegisterObject(L, translator, -4, "iOS", UnityEngine.AddressableAssets.AddressablesPlatform.iOS);
			Utils.RegisterObject(L, translator, -4, "Android", UnityEngine.AddressableAssets.AddressablesPlatform.Android);
			Utils.RegisterObject(L, translator, -4, "WindowsUniversal", UnityEngine.AddressableAssets.AddressablesPlatform.WindowsUniversal);
			
			// Registering __CastFrom on the class table lets Lua convert raw numbers or names into
			// this enum.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Only argument 1 is read, and any further arguments are ignored.
			LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer is cast without checking it against the declared values, so a number
			    // that names no platform still produces an enum value.
			    translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, (UnityEngine.AddressableAssets.AddressablesPlatform)LuaAPI.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
			{
				// The eleven comparisons run top to bottom and the first exact match wins. A name
				// added to the enum needs its own branch here as well as a RegisterObject call
				// above.
				if(LuaAPI.xlua_is_eq_str(L, 1, "Unknown"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.Unknown);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Windows"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.Windows);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "OSX"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.OSX);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Linux"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.Linux);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "PS4"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.PS4);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Switch"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.Switch);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "XboxOne"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.XboxOne);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "WebGL"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.WebGL);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "iOS"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.iOS);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Android"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.Android);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "WindowsUniversal"))
				{
					translator.PushUnityEngineAddressableAssetsAddressablesPlatform(L, UnityEngine.AddressableAssets.AddressablesPlatform.WindowsUniversal);
				}
				else
				{
					// An unmatched string raises a Lua error carrying the enum's full type name.
					return LuaAPI.luaL_error(L, "invalid string for UnityEngine.AddressableAssets.AddressablesPlatform!");
				}
			}
			else
            {
                // The message appends the LuaTypes value of the bad argument, for example LUA_TNIL
                // when nothing was passed.
                return LuaAPI.luaL_error(L, "invalid lua type for UnityEngine.AddressableAssets.AddressablesPlatform! Expect number or string, got + " + lua_type);
            }
			
			// Returning 1 tells Lua that one pushed value is the call's result.
			return 1;
        }
    }
}
