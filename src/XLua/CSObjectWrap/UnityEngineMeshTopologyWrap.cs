/*
 * Registers UnityEngine.MeshTopology with Lua as a class table of five named values plus
 * __CastFrom. __CastFrom builds a MeshTopology from either an integer or a member name and pushes
 * it through the translator. Unknown names and unsupported Lua types raise Lua errors rather than
 * returning nil.
 */
using System;
using AOT;
using XLua;
using XLua.LuaDLL;

namespace XLua.CSObjectWrap
{
    public class UnityEngineMeshTopologyWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // No instance members are registered, because every count is zero and every table
            // passed to the end call is null.
            Utils.BeginObjectRegister(typeof(UnityEngine.MeshTopology), L, translator, 0, 0, 0, 0, -1);
            
			
			
			Utils.EndObjectRegister(typeof(UnityEngine.MeshTopology), L, translator, null, null, null, null, null);

            // The field count 6 equals the five named values plus __CastFrom.
            Utils.BeginClassRegister(typeof(UnityEngine.MeshTopology), L, null, 6, 0, 0);
            Utils.RegisterObject(L, translator,-4, "Triangles", UnityEngine.MeshTopology.Triangles);
            Utils.RegisterObject(L, translator,-4, "Quads", UnityEngine.MeshTopology.Quads);
            Utils.RegisterObject(L, translator,-4, "Lines", UnityEngine.MeshTopology.Lines);
            Utils.RegisterObject(L, translator,-4, "LineStrip", UnityEngine.MeshTopology.LineStrip);
            Utils.RegisterObject(L, translator,-4, "Points", UnityEngine.MeshTopology.Points);
            
			// __CastFrom is added after the values and before EndClassRegister closes the class
			// table.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(UnityEngine.MeshTopology), L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
            // lua_type reports the actual Lua type, so the string "3" takes the string branch,
            // matches no name and raises an error instead of being read as the number 3.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Any integer is accepted and cast straight to MeshTopology, including values that
                // have no named member.
                translator.PushUnityEngineMeshTopology(L, (UnityEngine.MeshTopology)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
	            // Comparisons run in this order, and the first equal name wins; for example,
	            // "LineStrip" is pushed only after "Triangles", "Quads" and "Lines" have failed.
	            if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Triangles"))
				{
					translator.PushUnityEngineMeshTopology(L, UnityEngine.MeshTopology.Triangles);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Quads"))
				{
					translator.PushUnityEngineMeshTopology(L, UnityEngine.MeshTopology.Quads);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Lines"))
				{
					translator.PushUnityEngineMeshTopology(L, UnityEngine.MeshTopology.Lines);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "LineStrip"))
				{
					translator.PushUnityEngineMeshTopology(L, UnityEngine.MeshTopology.LineStrip);
				}
				else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Points"))
				{
					translator.PushUnityEngineMeshTopology(L, UnityEngine.MeshTopology.Points);
				}
                else
                {
                    // A string that matches none of the five names raises a Lua error, and nothing
                    // is pushed.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.MeshTopology!");
                }
            }
            else
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.MeshTopology! Expect number or string, got + " + lua_type);
            }

            // The return value 1 tells Lua that one result, the MeshTopology, is on the stack.
            return 1;
        }
    }
}
