/*
 * Exposes Unity's GraphicsDeviceType enum to Lua: __Register gives the type no instance methods,
 * fields or metamethods, then places twelve named device values and a __CastFrom function in the
 * class table. From Lua, code can either read a value directly by member name or call __CastFrom
 * with a number or a name string. __CastFrom pushes the matching enum value through the translator
 * and raises a Lua error for any input it cannot map.
 */
using System;
using XLua;
using XLua.LuaDLL;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class UnityEngineRenderingGraphicsDeviceTypeWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(UnityEngine.Rendering.GraphicsDeviceType);
            // Zero counts and the null arguments to EndObjectRegister leave enum instances with no
            // Lua-visible methods or properties; each Begin call is paired with its End call, and
            // the object part is closed before the class part opens.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    Utils.BeginClassRegister(type, L, null, 20, 0, 0);
			
			
			// Each RegisterObject stores the value under its member name in the class table, so
			// Lua reads GraphicsDeviceType.Vulkan as a ready value without calling __CastFrom.
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Direct3D11", UnityEngine.Rendering.GraphicsDeviceType.Direct3D11);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Null", UnityEngine.Rendering.GraphicsDeviceType.Null);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "OpenGLES2", UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "OpenGLES3", UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "PlayStation4", UnityEngine.Rendering.GraphicsDeviceType.PlayStation4);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "XboxOne", UnityEngine.Rendering.GraphicsDeviceType.XboxOne);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Metal", UnityEngine.Rendering.GraphicsDeviceType.Metal);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "OpenGLCore", UnityEngine.Rendering.GraphicsDeviceType.OpenGLCore);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Direct3D12", UnityEngine.Rendering.GraphicsDeviceType.Direct3D12);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Vulkan", UnityEngine.Rendering.GraphicsDeviceType.Vulkan);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Switch", UnityEngine.Rendering.GraphicsDeviceType.Switch);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "XboxOneD3D12", UnityEngine.Rendering.GraphicsDeviceType.XboxOneD3D12);
			
			
            // __CastFrom lives in the same class table as the values, so Lua calls it as a field
            // of that table.
            Utils.RegisterFunc(L, Utils.CLS_GLOBAL_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
            // The translator is looked up from L on every call because this static callback keeps
            // no state of its own.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
			// A number is cast without a range check, because a C# enum cast accepts any integer,
			// so an integer with no named member still yields a GraphicsDeviceType.
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
				translator.PushUnityEngineRenderingGraphicsDeviceType(L, (UnityEngine.Rendering.GraphicsDeviceType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
			else if((lua_type == LuaTypes.LUA_TSTRING))
			{
				// Names are tested one at a time in the listed order; for example, "Metal" fails
				// the first six tests and matches on the seventh.
				if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Direct3D11"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Direct3D11);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Null"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Null);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "OpenGLES2"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "OpenGLES3"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "PlayStation4"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.PlayStation4);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "XboxOne"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.XboxOne);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Metal"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Metal);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "OpenGLCore"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.OpenGLCore);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Direct3D12"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Direct3D12);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Vulkan"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Vulkan);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Switch"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.Switch);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "XboxOneD3D12"))
				{
					translator.PushUnityEngineRenderingGraphicsDeviceType(L, UnityEngine.Rendering.GraphicsDeviceType.XboxOneD3D12);
				}
				else
				{
					// A string that matches none of the twelve names raises a Lua error through
					// luaL_error instead of pushing a value.
					return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.Rendering.GraphicsDeviceType!");
				}
			}
			else
			{
				// Any type other than number or string, such as nil, a boolean or a table, is
				// rejected, and the actual Lua type is appended to the message.
				return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.Rendering.GraphicsDeviceType! Expect number or string, got + " + lua_type);
			}
			// Every path that reaches this point has pushed exactly one enum value, which Lua
			// receives as the single result.
			return 1;
        }
	}
}
