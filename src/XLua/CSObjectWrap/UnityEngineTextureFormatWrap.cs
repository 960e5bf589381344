/*
 * Makes UnityEngine.TextureFormat usable from Lua. __Register leaves the instance side empty, then
 * publishes each of 65 format names as a constant in the class table, together with a __CastFrom
 * function. __CastFrom takes one Lua argument. It turns a number into a TextureFormat by a direct
 * cast, or matches a string against the same 65 names in a fixed if-else chain. It then pushes the
 * result through the translator for that Lua state and reports one return value, while any other
 * argument type or an unmatched string ends in a Lua error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

using XLua;
using System;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static members and keeps no state between calls, because the translator is looked
    /// up from the Lua state each time.
    /// </summary>
    public class UnityEngineTextureFormatWrap
    {
        /// <summary>
        /// The translator found for L is passed to every registration call, so the constants are
        /// pushed with the same translator that __CastFrom later finds for this state.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// Looked up once and reused for all 65 constants and for the __CastFrom registration
			// below.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// The object half is opened with zero counts and closed with null callbacks, so no
			// per-instance members are added, and it is closed before the class half is opened.
			Utils.BeginObjectRegister(typeof(UnityEngine.TextureFormat), L, translator, 0, 0, 0, 0, -1);
			
			Utils.EndObjectRegister(typeof(UnityEngine.TextureFormat), L, translator, null, null, null,
			    null, null);
		// Everything from here to EndClassRegister fills the class table opened by this call, and
		// a constant or function placed after EndClassRegister would fall outside that bracket.
		Utils.BeginClassRegister(typeof(UnityEngine.TextureFormat), L, null, 74, 0, 0);
			// Each constant is written through relative index -4. Because every call uses that
			// same index, each RegisterObject must leave the stack balanced, or later names would
			// land in the wrong slot.
			Utils.RegisterObject(L, translator, -4, "Alpha8", UnityEngine.TextureFormat.Alpha8);
			Utils.RegisterObject(L, translator, -4, "ARGB4444", UnityEngine.TextureFormat.ARGB4444);
			Utils.RegisterObject(L, translator, -4, "RGB24", UnityEngine.TextureFormat.RGB24);
			Utils.RegisterObject(L, translator, -4, "RGBA32", UnityEngine.TextureFormat.RGBA32);
			Utils.RegisterObject(L, translator, -4, "ARGB32", UnityEngine.TextureFormat.ARGB32);
			Utils.RegisterObject(L, translator, -4, "RGB565", UnityEngine.TextureFormat.RGB565);
			Utils.RegisterObject(L, translator, -4, "R16", UnityEngine.TextureFormat.R16);
			Utils.RegisterObject(L, translator, -4, "DXT1", UnityEngine.TextureFormat.DXT1);
			Utils.RegisterObject(L, translator, -4, "DXT5", UnityEngine.TextureFormat.DXT5);
			Utils.RegisterObject(L, translator, -4, "RGBA4444", UnityEngine.TextureFormat.RGBA4444);
			Utils.RegisterObject(L, translator, -4, "BGRA32", UnityEngine.TextureFormat.BGRA32);
			Utils.RegisterObject(L, translator, -4, "RHalf", UnityEngine.TextureFormat.RHalf);
			Utils.RegisterObject(L, translator, -4, "RGHalf", UnityEngine.TextureFormat.RGHalf);
			Utils.RegisterObject(L, translator, -4, "RGBAHalf", UnityEngine.TextureFormat.RGBAHalf);
			Utils.RegisterObject(L, translator, -4, "RFloat", UnityEngine.TextureFormat.RFloat);
			Utils.RegisterObject(L, translator, -4, "RGFloat", UnityEngine.TextureFormat.RGFloat);
			Utils.RegisterObject(L, translator, -4, "RGBAFloat", UnityEngine.TextureFormat.RGBAFloat);
			Utils.RegisterObject(L, translator, -4, "YUY2", UnityEngine.TextureFormat.YUY2);
			// Names are passed as literal strings rather than taken from the enum, so the Lua key
			// is exactly the text written here, and it has to match the literal in the
			// corresponding __CastFrom branch.
			Utils.RegisterObject(L, translator, -4, "RGB9e5Float", UnityEngine.TextureFormat.RGB9e5Float);
			Utils.RegisterObject(L, translator, -4, "BC4", UnityEngine.TextureFormat.BC4);
			Utils.RegisterObject(L, translator, -4, "BC5", UnityEngine.TextureFormat.BC5);
			Utils.RegisterObject(L, translator, -4, "BC6H", UnityEngine.TextureFormat.BC6H);
			Utils.RegisterObject(L, translator, -4, "BC7", UnityEngine.TextureFormat.BC7);
			Utils.RegisterObject(L, translator, -4, "DXT1Crunched", UnityEngine.TextureFormat.DXT1Crunched);
			Utils.RegisterObject(L, translator, -4, "DXT5Crunched", UnityEngine.TextureFormat.DXT5Crunched);
			Utils.RegisterObject(L, translator, -4, "PVRTC_RGB2", UnityEngine.TextureFormat.PVRTC_RGB2);
			Utils.RegisterObject(L, translator, -4, "PVRTC_RGBA2", UnityEngine.TextureFormat.PVRTC_RGBA2);
			Utils.RegisterObject(L, translator, -4, "PVRTC_RGB4", UnityEngine.TextureFormat.PVRTC_RGB4);
			Utils.RegisterObject(L, translator, -4, "PVRTC_RGBA4", UnityEngine.TextureFormat.PVRTC_RGBA4);
			Utils.RegisterObject(L, translator, -4, "ETC_RGB4", UnityEngine.TextureFormat.ETC_RGB4);
			Utils.RegisterObject(L, translator, -4, "EAC_R", UnityEngine.TextureFormat.EAC_R);
			Utils.RegisterObject(L, translator, -4, "EAC_R_SIGNED", UnityEngine.TextureFormat.EAC_R_SIGNED);
			Utils.RegisterObject(L, translator, -4, "EAC_RG", UnityEngine.TextureFormat.EAC_RG);
			Utils.RegisterObject(L, translator, -4, "EAC_RG_SIGNED", UnityEngine.TextureFormat.EAC_RG_SIGNED);
			Utils.RegisterObject(L, translator, -4, "ETC2_RGB", UnityEngine.TextureFormat.ETC2_RGB);
			Utils.RegisterObject(L, translator, -4, "ETC2_RGBA1", UnityEngine.TextureFormat.ETC2_RGBA1);
			Utils.RegisterObject(L, translator, -4, "ETC2_RGBA8", UnityEngine.TextureFormat.ETC2_RGBA8);
			// A member added to this list also needs a branch in __CastFrom. With only one of the
			// two, Lua could read the constant but not cast its name from a string, or the
			// reverse.
			Utils.RegisterObject(L, translator, -4, "ASTC_4x4", UnityEngine.TextureFormat.ASTC_4x4);
			Utils.RegisterObject(L, translator, -4, "ASTC_5x5", UnityEngine.TextureFormat.ASTC_5x5);
			Utils.RegisterObject(L, translator, -4, "ASTC_6x6", UnityEngine.TextureFormat.ASTC_6x6);
			Utils.RegisterObject(L, translator, -4, "ASTC_8x8", UnityEngine.TextureFormat.ASTC_8x8);
			Utils.RegisterObject(L, translator, -4, "ASTC_10x10", UnityEngine.TextureFormat.ASTC_10x10);
			Utils.RegisterObject(L, translator, -4, "ASTC_12x12", UnityEngine.TextureFormat.ASTC_12x12);
			Utils.RegisterObject(L, translator, -4, "RG16", UnityEngine.TextureFormat.RG16);
			Utils.RegisterObject(L, translator, -4, "R8", UnityEngine.TextureFormat.R8);
			Utils.RegisterObject(L, translator, -4, "ETC_RGB4Crunched", UnityEngine.TextureFormat.ETC_RGB4Crunched);
			Utils.RegisterObject(L, translator, -4, "ETC2_RGBA8Crunched", UnityEngine.TextureFormat.ETC2_RGBA8Crunched);
			// The ASTC_HDR, ASTC_RGB and ASTC_RGBA families are each registered in the same
			// block-size order, 4x4 up to 12x12, as their branches in __CastFrom, so the two lists
			// can be compared line by line.
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_4x4", UnityEngine.TextureFormat.ASTC_HDR_4x4);
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_5x5", UnityEngine.TextureFormat.ASTC_HDR_5x5);
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_6x6", UnityEngine.TextureFormat.ASTC_HDR_6x6);
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_8x8", UnityEngine.TextureFormat.ASTC_HDR_8x8);
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_10x10", UnityEngine.TextureFormat.ASTC_HDR_10x10);
			Utils.RegisterObject(L, translator, -4, "ASTC_HDR_12x12", UnityEngine.TextureFormat.ASTC_HDR_12x12);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_4x4", UnityEngine.TextureFormat.ASTC_RGB_4x4);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_5x5", UnityEngine.TextureFormat.ASTC_RGB_5x5);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_6x6", UnityEngine.TextureFormat.ASTC_RGB_6x6);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_8x8", UnityEngine.TextureFormat.ASTC_RGB_8x8);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_10x10", UnityEngine.TextureFormat.ASTC_RGB_10x10);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGB_12x12", UnityEngine.TextureFormat.ASTC_RGB_12x12);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_4x4", UnityEngine.TextureFormat.ASTC_RGBA_4x4);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_5x5", UnityEngine.TextureFormat.ASTC_RGBA_5x5);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_6x6", UnityEngine.TextureFormat.ASTC_RGBA_6x6);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_8x8", UnityEngine.TextureFormat.ASTC_RGBA_8x8);
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_10x10", UnityEngine.TextureFormat.ASTC_RGBA_10x10);
			// This is the 65th and last constant, the same count as the string branches in
			// __CastFrom.
			Utils.RegisterObject(L, translator, -4, "ASTC_RGBA_12x12", UnityEngine.TextureFormat.ASTC_RGBA_12x12);
            // __CastFrom is registered through Utils.CLS_IDX rather than the -4 index used above,
            // and it is the only function added to the class table here.
            Utils.RegisterFunc(L, Utils.CLS_IDX, "__CastFrom", __CastFrom);
			// Closes the class registration opened by BeginClassRegister, and nothing is
			// registered after it.
			Utils.EndClassRegister(typeof(UnityEngine.TextureFormat), L, translator);
        }
		
		
        /// <summary>
        /// The attribute allows this static method to be handed to native Lua as a C function on
        /// ahead-of-time compiled platforms, where an unmarked managed method cannot be called
        /// back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
            // The translator is looked up from L on each call instead of being stored, so this one
            // method works for whichever Lua state invokes it.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            // Only argument 1 is examined, so extra arguments are ignored. A missing argument
            // reads as LUA_TNONE, which falls through to the type error below.
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // Only the Lua type decides the path. A numeric string such as "4" is LUA_TSTRING, so
            // it goes into the name chain, matches nothing there and raises the invalid-string
            // error rather than being converted.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // The integer is cast straight to the enum with no membership check, so both 4 and
                // an undeclared value such as 9999 produce a TextureFormat carrying exactly the
                // number passed.
                translator.PushUnityEngineTextureFormat(L, (UnityEngine.TextureFormat)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                
                // Names are tested one by one from here, in declaration order, and the first equal
                // literal wins. All 65 literals differ, so the order only affects how many
                // comparisons run, with "Alpha8" found on the first.
                if(LuaAPI.xlua_is_eq_str(L, 1, "Alpha8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.Alpha8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ARGB4444")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ARGB4444);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGB24")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGB24);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGBA32")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGBA32);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ARGB32")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ARGB32);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGB565")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGB565);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "R16")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.R16);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DXT1")) {
                    // Each branch pushes the enum constant itself, not a value derived from the
                    // string, so the string only selects which of these fixed pushes runs.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.DXT1);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DXT5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.DXT5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGBA4444")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGBA4444);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "BGRA32")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.BGRA32);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RHalf")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RHalf);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGHalf")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGHalf);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGBAHalf")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGBAHalf);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RFloat")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RFloat);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGFloat")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGFloat);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGBAFloat")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGBAFloat);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "YUY2")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.YUY2);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RGB9e5Float")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RGB9e5Float);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "BC4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.BC4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "BC5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.BC5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "BC6H")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.BC6H);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "BC7")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.BC7);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DXT1Crunched")) {
                    // "DXT1Crunched" has its own branch separate from "DXT1" tested earlier,
                    // because each branch runs only when its literal is equal to the argument.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.DXT1Crunched);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "DXT5Crunched")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.DXT5Crunched);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PVRTC_RGB2")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.PVRTC_RGB2);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PVRTC_RGBA2")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.PVRTC_RGBA2);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PVRTC_RGB4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.PVRTC_RGB4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "PVRTC_RGBA4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.PVRTC_RGBA4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC_RGB4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC_RGB4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "EAC_R")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.EAC_R);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "EAC_R_SIGNED")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.EAC_R_SIGNED);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "EAC_RG")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.EAC_RG);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "EAC_RG_SIGNED")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.EAC_RG_SIGNED);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC2_RGB")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC2_RGB);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC2_RGBA1")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC2_RGBA1);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC2_RGBA8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC2_RGBA8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_4x4")) {
                    // Reaching this push for "ASTC_4x4" takes 38 comparisons, 37 of them failed
                    // ones before this match.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_4x4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_5x5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_5x5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_6x6")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_6x6);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_8x8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_8x8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_10x10")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_10x10);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_12x12")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_12x12);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "RG16")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.RG16);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "R8")) {
                    // "R8" is the 45th test, so short names placed late in the chain still pay for
                    // every comparison before them.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.R8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC_RGB4Crunched")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC_RGB4Crunched);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ETC2_RGBA8Crunched")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ETC2_RGBA8Crunched);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_4x4")) {
                    // The ASTC_HDR branches run in 4x4, 5x5, 6x6, 8x8, 10x10, 12x12 order and are
                    // followed by ASTC_RGB and ASTC_RGBA in the same pattern, mirroring the
                    // registration list.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_4x4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_5x5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_5x5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_6x6")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_6x6);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_8x8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_8x8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_10x10")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_10x10);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_HDR_12x12")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_HDR_12x12);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_4x4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_4x4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_5x5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_5x5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_6x6")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_6x6);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_8x8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_8x8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_10x10")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_10x10);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGB_12x12")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGB_12x12);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_4x4")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_4x4);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_5x5")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_5x5);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_6x6")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_6x6);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_8x8")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_8x8);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_10x10")) {
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_10x10);
                }
                else if(LuaAPI.xlua_is_eq_str(L, 1, "ASTC_RGBA_12x12")) {
                    // The last match, "ASTC_RGBA_12x12", is reached only after 64 other
                    // comparisons have failed.
                    translator.PushUnityEngineTextureFormat(L, UnityEngine.TextureFormat.ASTC_RGBA_12x12);
                }
                else {
                    // Any string that is not one of the 65 literals raises a Lua error here
                    // instead of pushing a value, so the return 1 below is not reached on this
                    // path.
                    return LuaAPI.luaL_error(L, "invalid string for UnityEngine.TextureFormat!");
                }
                
            }
            else
            {
                // Nil, booleans, tables, functions and userdata, including a TextureFormat value
                // already pushed by this translator, all land here and raise an error that names
                // the Lua type received.
                return LuaAPI.luaL_error(L, "invalid lua type for UnityEngine.TextureFormat! Expect number or string, got + " + lua_type);
            }
            

            // One result is reported: the TextureFormat pushed by whichever number or string
            // branch ran.
            return 1;
        }
        
        
    }
}
