/*
 * Exposes six Unity enums to Lua, one wrapper class per enum, by filling a class table for each
 * with its named members and a __CastFrom function. Each __Register looks up the ObjectTranslator
 * tied to the given Lua state and registers an empty instance side. It then opens the class side,
 * adds one entry per enum member, adds __CastFrom, and closes it. __CastFrom takes one Lua
 * argument, turns a number or a member name into the enum value and has the translator push it as
 * the single result; any other input raises a Lua error. The classes share no state, and each
 * relies only on the translator found for the state it is handed.
 */
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Lua binding for UnityEngine.TransparencySortMode, whose four members Default, Perspective,
    /// Orthographic and CustomAxis become constants on its class table.
    /// </summary>
    public class UnityEngineTransparencySortModeWrap
    {
        /// <summary>
        /// Runs once per Lua state to populate it; the Begin and End calls come in pairs, and the
        /// entries for each side must be added between the pair that opened that side.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
                        // Finds the translator bound to this specific Lua state; the
                        // RegisterObject calls below pass it along so enum values are pushed into
                        // that state.
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			// All four counts are zero and EndObjectRegister receives only nulls, so values of
			// this enum get no instance methods, getters or setters from Lua.
			Utils.BeginObjectRegister(typeof(UnityEngine.TransparencySortMode), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.TransparencySortMode), L, translator, null, null, 
			    null, null, null);

            // Opens the class-level side; every entry aimed at Utils.CLS_IDX below lands there
            // until EndClassRegister closes it.
            Utils.BeginClassRegister(typeof(UnityEngine.TransparencySortMode), L, null, 5, 0, 0);
			
			
            
			// Each member is registered under its C# name, so Lua code reading
			// TransparencySortMode.Perspective gets the enum value itself rather than a plain
			// number.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Default", UnityEngine.TransparencySortMode.Default);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Perspective", UnityEngine.TransparencySortMode.Perspective);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Orthographic", UnityEngine.TransparencySortMode.Orthographic);
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "CustomAxis", UnityEngine.TransparencySortMode.CustomAxis);

            
			
			
            // Registering __CastFrom on the same class table lets Lua convert a runtime number or
            // name into this enum.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.TransparencySortMode), L, translator);
        }
		
		
		
		/// <summary>
		/// The attribute lets this static method act as a native Lua callback under ahead-of-time
		/// compilation, where Lua reaches it through a function pointer rather than a managed
		/// delegate call.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            // Only stack slot 1 is examined; any further arguments are ignored.
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast straight to the enum without checking it against the
                // members, so a number such as 42 is still pushed as a TransparencySortMode
                // holding 42.
                translator.PushUnityEngineTransparencySortMode(L, (UnityEngine.TransparencySortMode)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are tested in member order and the first match wins; "Orthographic" fails
                // the first two tests and is pushed by the third branch.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Default"))
                {
                    translator.PushUnityEngineTransparencySortMode(L, UnityEngine.TransparencySortMode.Default);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Perspective"))
                {
                    translator.PushUnityEngineTransparencySortMode(L, UnityEngine.TransparencySortMode.Perspective);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Orthographic"))
                {
                    translator.PushUnityEngineTransparencySortMode(L, UnityEngine.TransparencySortMode.Orthographic);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "CustomAxis"))
                {
                    translator.PushUnityEngineTransparencySortMode(L, UnityEngine.TransparencySortMode.CustomAxis);
                }
                
                else
                {
                    // A string that matches none of the four names raises a Lua error; luaL_error
                    // does not return normally, and the return only satisfies the int signature.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.TransparencySortMode!");
                }
            }
            else
            {
                // Any other type lands here, including a table, a boolean, nil, or no argument at
                // all, since an empty slot is neither a number nor a string.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.TransparencySortMode! Expect number or string, got + " + lua_type);
            }
            
            // Tells Lua that exactly one value, the enum pushed by whichever branch ran, is the
            // result.
            return 1;
        }
		
        
	}

    
    /// <summary>
    /// Same registration and conversion pattern as above, applied to
    /// UnityEngine.StereoTargetEyeMask with the members None, Left, Right and Both.
    /// </summary>
    public class UnityEngineStereoTargetEyeMaskWrap
    {
        public static void __Register(System.IntPtr L)
        {
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			Utils.BeginObjectRegister(typeof(UnityEngine.StereoTargetEyeMask), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.StereoTargetEyeMask), L, translator, null, null, 
			    null, null, null);

            // Opens the class side that receives the four member constants and __CastFrom below.
            Utils.BeginClassRegister(typeof(UnityEngine.StereoTargetEyeMask), L, null, 5, 0, 0);
			
			
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "None", UnityEngine.StereoTargetEyeMask.None);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Left", UnityEngine.StereoTargetEyeMask.Left);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Right", UnityEngine.StereoTargetEyeMask.Right);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Both", UnityEngine.StereoTargetEyeMask.Both);
			
            
			
			
            // Without this entry, Lua could reach only the four named constants and would have no
            // way to build a value from a number.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.StereoTargetEyeMask), L, translator);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Any integer is accepted and passed through unchanged, so numbers that match no
                // named member still produce a StereoTargetEyeMask.
                translator.PushUnityEngineStereoTargetEyeMask(L, (UnityEngine.StereoTargetEyeMask)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // The string path can yield only the four named members, unlike the number path
                // above; for example, "Both" passes three failed tests before it matches.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
                {
                    translator.PushUnityEngineStereoTargetEyeMask(L, UnityEngine.StereoTargetEyeMask.None);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Left"))
                {
                    translator.PushUnityEngineStereoTargetEyeMask(L, UnityEngine.StereoTargetEyeMask.Left);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Right"))
                {
                    translator.PushUnityEngineStereoTargetEyeMask(L, UnityEngine.StereoTargetEyeMask.Right);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Both"))
                {
                    translator.PushUnityEngineStereoTargetEyeMask(L, UnityEngine.StereoTargetEyeMask.Both);
                }
                
                else
                {
                    // An unrecognized name stops the call with a Lua error and nothing is pushed.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.StereoTargetEyeMask!");
                }
            }
            else
            {
                // Reached for every Lua type other than number and string, so a caller passing an
                // existing enum value instead of its name or number ends here too.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.StereoTargetEyeMask! Expect number or string, got + " + lua_type);
            }
            
            // One result goes back to Lua, the value pushed in the matching branch.
            return 1;
        }
        
	}

    
    /// <summary>
    /// Wraps UnityEngine.ComputeBufferType; its seven members are registered by name below and
    /// recognized by name in __CastFrom.
    /// </summary>
    public class UnityEngineComputeBufferTypeWrap
    {
        public static void __Register(System.IntPtr L)
        {
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			// As with the other wrappers, no instance-level members are added, since every count
			// is zero.
			Utils.BeginObjectRegister(typeof(UnityEngine.ComputeBufferType), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.ComputeBufferType), L, translator, null, null, 
			    null, null, null);

            Utils.BeginClassRegister(typeof(UnityEngine.ComputeBufferType), L, null, 10, 0, 0);
			
			
            
			// The seven RegisterObject calls use the same name strings that __CastFrom compares
			// against, so a constant read from the table and a name cast through __CastFrom give
			// the same value.
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Default", UnityEngine.ComputeBufferType.Default);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Raw", UnityEngine.ComputeBufferType.Raw);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Append", UnityEngine.ComputeBufferType.Append);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Counter", UnityEngine.ComputeBufferType.Counter);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Constant", UnityEngine.ComputeBufferType.Constant);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Structured", UnityEngine.ComputeBufferType.Structured);
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IndirectArguments", UnityEngine.ComputeBufferType.IndirectArguments);

            
			
			
            // Gives Lua the conversion entry point for this enum next to its constants.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.ComputeBufferType), L, translator);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Unchecked cast: whatever integer Lua passes becomes a ComputeBufferType, whether
                // or not it names a member.
                translator.PushUnityEngineComputeBufferType(L, (UnityEngine.ComputeBufferType)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Seven names are tried one after another with no lookup table, so
                // "IndirectArguments" matches only after six failed comparisons.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Default"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Default);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Raw"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Raw);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Append"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Append);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Counter"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Counter);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Constant"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Constant);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Structured"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.Structured);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "IndirectArguments"))
                {
                    translator.PushUnityEngineComputeBufferType(L, UnityEngine.ComputeBufferType.IndirectArguments);
                }
                
                else
                {
                    // A string outside the seven names ends the call with a Lua error instead of a
                    // pushed value.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.ComputeBufferType!");
                }
            }
            else
            {
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.ComputeBufferType! Expect number or string, got + " + lua_type);
            }
            
            // Exactly one ComputeBufferType is left on the stack as the result.
            return 1;
        }
        
	}

    
    /// <summary>
    /// Lua binding for UnityEngine.LightRenderMode with the three members Auto, ForcePixel and
    /// ForceVertex.
    /// </summary>
    public class UnityEngineLightRenderModeWrap
    {
        public static void __Register(System.IntPtr L)
        {
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			Utils.BeginObjectRegister(typeof(UnityEngine.LightRenderMode), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.LightRenderMode), L, translator, null, null, 
			    null, null, null);

            // Opens the class side for the three member constants and __CastFrom.
            Utils.BeginClassRegister(typeof(UnityEngine.LightRenderMode), L, null, 4, 0, 0);
			
			
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Auto", UnityEngine.LightRenderMode.Auto);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ForcePixel", UnityEngine.LightRenderMode.ForcePixel);
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "ForceVertex", UnityEngine.LightRenderMode.ForceVertex);

            
			
			
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.LightRenderMode), L, translator);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The number path does not range-check, so a value such as 7 is pushed as a
                // LightRenderMode holding 7.
                translator.PushUnityEngineLightRenderMode(L, (UnityEngine.LightRenderMode)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Three names are checked in declaration order; "ForceVertex" matches on the third
                // test.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Auto"))
                {
                    translator.PushUnityEngineLightRenderMode(L, UnityEngine.LightRenderMode.Auto);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "ForcePixel"))
                {
                    translator.PushUnityEngineLightRenderMode(L, UnityEngine.LightRenderMode.ForcePixel);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "ForceVertex"))
                {
                    translator.PushUnityEngineLightRenderMode(L, UnityEngine.LightRenderMode.ForceVertex);
                }
                
                else
                {
                    // Any other string raises a Lua error; for example, "Pixel" matches none of
                    // the three names because it is not a full member name.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.LightRenderMode!");
                }
            }
            else
            {
                // Non-number, non-string arguments, including a missing argument, end here with a
                // Lua error.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.LightRenderMode! Expect number or string, got + " + lua_type);
            }
            
            // Returns the single enum value pushed above.
            return 1;
        }
        
	}

    
    /// <summary>
    /// Lua binding for UnityEngine.LightmapBakeType with the members Realtime, Baked and Mixed.
    /// </summary>
    public class UnityEngineLightmapBakeTypeWrap
    {
        public static void __Register(System.IntPtr L)
        {
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			// No instance members are exposed for this enum either; only the class side below gets
			// entries.
			Utils.BeginObjectRegister(typeof(UnityEngine.LightmapBakeType), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.LightmapBakeType), L, translator, null, null, 
			    null, null, null);

            Utils.BeginClassRegister(typeof(UnityEngine.LightmapBakeType), L, null, 4, 0, 0);
			
			
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Realtime", UnityEngine.LightmapBakeType.Realtime);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Baked", UnityEngine.LightmapBakeType.Baked);
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Mixed", UnityEngine.LightmapBakeType.Mixed);

            
			
			
            // __CastFrom is added after the constants and before EndClassRegister closes the class
            // side.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.LightmapBakeType), L, translator);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Integers pass straight through the cast, so the result may hold a value that is
                // not one of the three named members.
                translator.PushUnityEngineLightmapBakeType(L, (UnityEngine.LightmapBakeType)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Checked in the order Realtime, Baked, Mixed; the first equal name decides which
                // value is pushed.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Realtime"))
                {
                    translator.PushUnityEngineLightmapBakeType(L, UnityEngine.LightmapBakeType.Realtime);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Baked"))
                {
                    translator.PushUnityEngineLightmapBakeType(L, UnityEngine.LightmapBakeType.Baked);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Mixed"))
                {
                    translator.PushUnityEngineLightmapBakeType(L, UnityEngine.LightmapBakeType.Mixed);
                }
                
                else
                {
                    // A string naming no member raises a Lua error, so only the three listed names
                    // convert.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.LightmapBakeType!");
                }
            }
            else
            {
                // Every type other than number or string raises the error, which names the Lua
                // type that was received.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.LightmapBakeType! Expect number or string, got + " + lua_type);
            }
            
            // One value, the converted LightmapBakeType, is returned to Lua.
            return 1;
        }
        
	}

    
    /// <summary>
    /// Lua binding for UnityEngine.MixedLightingMode with the members IndirectOnly, Shadowmask and
    /// Subtractive.
    /// </summary>
    public class UnityEngineMixedLightingModeWrap
    {
        public static void __Register(System.IntPtr L)
        {
                        ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
   
			
			Utils.BeginObjectRegister(typeof(UnityEngine.MixedLightingMode), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.MixedLightingMode), L, translator, null, null, 
			    null, null, null);

            // Opens the class side that holds the three constants and the conversion function.
            Utils.BeginClassRegister(typeof(UnityEngine.MixedLightingMode), L, null, 4, 0, 0);
			
			
            
			Utils.RegisterObject(L, translator, Utils.CLS_IDX, "IndirectOnly", UnityEngine.MixedLightingMode.IndirectOnly);
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Shadowmask", UnityEngine.MixedLightingMode.Shadowmask);
			
            Utils.RegisterObject(L, translator, Utils.CLS_IDX, "Subtractive", UnityEngine.MixedLightingMode.Subtractive);

            
			
			
            // Registered last among the class entries, just before the class side is closed.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			
            Utils.EndClassRegister(typeof(UnityEngine.MixedLightingMode), L, translator);
        }
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            LuaTypes lua_type = LuaDLL.Lua.lua_type(L,1);
            
            
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // As in the other wrappers, the integer is cast without validation, so any number
                // produces a MixedLightingMode.
                translator.PushUnityEngineMixedLightingMode(L, (UnityEngine.MixedLightingMode)LuaDLL.Lua.xlua_tointeger(L, 1));
            }
            
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are matched in member order; "Subtractive" is reached only after
                // IndirectOnly and Shadowmask both fail.
                if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "IndirectOnly"))
                {
                    translator.PushUnityEngineMixedLightingMode(L, UnityEngine.MixedLightingMode.IndirectOnly);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Shadowmask"))
                {
                    translator.PushUnityEngineMixedLightingMode(L, UnityEngine.MixedLightingMode.Shadowmask);
                }
                
                else if(LuaDLL.Lua.xlua_is_eq_str(L, 1, "Subtractive"))
                {
                    translator.PushUnityEngineMixedLightingMode(L, UnityEngine.MixedLightingMode.Subtractive);
                }
                
                else
                {
                    // Strings outside the three member names stop the call with a Lua error.
                    return LuaDLL.Lua.luaL_error(L, "invalid string for UnityEngine.MixedLightingMode!");
                }
            }
            else
            {
                // Raised for every argument that is neither a number nor a string, so this call
                // never returns silently with an empty result.
                return LuaDLL.Lua.luaL_error(L, "invalid lua type for UnityEngine.MixedLightingMode! Expect number or string, got + " + lua_type);
            }
            
            // Signals one return value: the MixedLightingMode pushed by the branch that matched.
            return 1;
        }
        
	}

    
}
