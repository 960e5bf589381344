/*
 * Exposes the ChannelType enum to Lua: __Register gives the type no instance members, then fills
 * the class table with its two named values and a __CastFrom function. __CastFrom turns a Lua
 * number or a member-name string into a ChannelType value.
 */
using System;
using XLua;
using XLua.LuaDLL;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class ChannelTypeWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(ChannelType);
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0);
            
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // The field count 3 is the two enum values plus __CastFrom, all of which are
		    // registered before EndClassRegister closes the class table.
		    Utils.BeginClassRegister(type, L, null, 3, 0, 0);
			
			
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Android_JD", ChannelType.Android_JD);
			Utils.RegisterObject(L, translator, Utils.CLS_GLOBAL_IDX, "Android_DY", ChannelType.Android_DY);
			
			
            Utils.RegisterFunc(L, Utils.CLS_GLOBAL_IDX, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Only stack slot 1 is read: a number is cast straight to ChannelType, a string must
            // match one of the two names, and anything else raises a Lua error.
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
				translator.PushChannelType(L, (ChannelType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
			else if((lua_type == LuaTypes.LUA_TSTRING))
			{
				if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Android_JD"))
				{
					translator.PushChannelType(L, ChannelType.Android_JD);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Android_DY"))
				{
					translator.PushChannelType(L, ChannelType.Android_DY);
				}
				else
				{
					return LuaDLL.Lua.luaL_error(L, "invalid string for ChannelType!");
				}
			}
			else
			{
				return LuaDLL.Lua.luaL_error(L, "invalid lua type for ChannelType! Expect number or string, got + " + lua_type);
			}
			// Exactly one ChannelType value has been pushed on this path, so Lua receives one
			// result.
			return 1;
        }
	}
}
