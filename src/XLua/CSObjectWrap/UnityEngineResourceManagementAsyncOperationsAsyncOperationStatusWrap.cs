/*
 * Exposes AsyncOperationStatus to Lua. __Register builds a class table holding its three values
 * and a __CastFrom converter. __CastFrom maps a Lua number by direct cast, or a name string by
 * exact comparison, to the enum, and pushes the result through this state's translator.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class UnityEngineResourceManagementAsyncOperationsAsyncOperationStatusWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // 4 is the three status values plus __CastFrom.
		    Utils.BeginClassRegister(type, L, null, 4, 0, 0);
			
			
			// -4 addresses the class table that BeginClassRegister set up on the stack.
			Utils.RegisterObject(L, translator, -4, "None", UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.None);
			Utils.RegisterObject(L, translator, -4, "Succeeded", UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.Succeeded);
			Utils.RegisterObject(L, translator, -4, "Failed", UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.Failed);
			
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // A number is cast as is, so 1 gives the member whose underlying value is 1,
			    // whatever that is.
			    translator.PushUnityEngineResourceManagementAsyncOperationsAsyncOperationStatus(L, (UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus)LuaAPI.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
			{
				// Comparisons are exact and run in declaration order. For example, "Failed" passes
				// the first two tests and matches the third.
				if(LuaAPI.xlua_is_eq_str(L, 1, "None"))
				{
					translator.PushUnityEngineResourceManagementAsyncOperationsAsyncOperationStatus(L, UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.None);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Succeeded"))
				{
					translator.PushUnityEngineResourceManagementAsyncOperationsAsyncOperationStatus(L, UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.Succeeded);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "Failed"))
				{
					translator.PushUnityEngineResourceManagementAsyncOperationsAsyncOperationStatus(L, UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus.Failed);
				}
				else
				{
					return LuaAPI.luaL_error(L, "invalid string for UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus!");
				}
			}
			else
            {
                // Any non-number, non-string argument raises a Lua error, and no value is pushed.
                return LuaAPI.luaL_error(L, "invalid lua type for UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus! Expect number or string, got + " + lua_type);
            }
			
			// One result, the status value, goes back to Lua.
			return 1;
        }
    }
}
