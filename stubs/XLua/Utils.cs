// Stand-in for XLua's Utils: the registration calls that the generated wraps make.
using System;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// Builds what a wrap registers: the metatable of the type's objects, and the class table that
    /// scripts reach at CS.(full name of the type).
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Stack index of the class table between BeginClassRegister and EndClassRegister.
        /// </summary>
        public const int CLS_IDX = -4;

        /// <summary>
        /// The same slot as CLS_IDX.
        /// </summary>
        public const int CLS_GLOBAL_IDX = CLS_IDX;

        /// <summary>
        /// Pushes a new metatable for the type's objects, sized for meta_count entries. The wraps
        /// here register no methods, getters or setters on objects.
        /// </summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            translator.PushNewMetatable(L, type, meta_count);
        }

        /// <summary>
        /// Makes the metatable pushed by BeginObjectRegister the type's and pops it. The wraps pass
        /// null for every indexer and base type (enums have no members to index).
        /// </summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            translator.SetTypeMetatable(L, type);
        }

        /// <summary>
        /// Pushes the class table (then at CLS_IDX), its metatable, and the static getter and setter
        /// tables. The wraps here pass no constructor and register no static properties, so the last
        /// two stay empty.
        /// </summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            state.CreateTable(0, class_field_count);
            state.CreateTable(0, 1);
            state.PushString(type.FullName);
            state.SetField(-2, "__name");
            state.CreateTable(0, static_getter_count);
            state.CreateTable(0, static_setter_count);
        }

        /// <summary>
        /// Sets table[name] = obj for the table at idx.
        /// </summary>
        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            idx = state.AbsIndex(idx);
            translator.PushAny(L, name);
            translator.PushAny(L, obj);
            state.RawSet(idx);
        }

        /// <summary>
        /// Sets table[name] = func for the table at idx; a luaL_error in func is a Lua error raised
        /// in the calling script.
        /// </summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            idx = state.AbsIndex(idx);
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            translator.PushAny(L, name);
            translator.PushCSFunction(L, func);
            state.RawSet(idx);
        }

        /// <summary>
        /// Gives the class table its metatable, places it at CS.(full name, nested types dotted),
        /// e.g. CS.BattleRecord.RecordType, and pops what BeginClassRegister pushed.
        /// </summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            int classIndex = state.AbsIndex(CLS_IDX);
            state.PushCopy(classIndex + 1);
            state.SetMetaTable(classIndex);
            string[] names = type.FullName.Replace('+', '.').Split('.');
            state.GetGlobal("CS");
            for (int i = 0; i < names.Length - 1; i++)
            {
                if (state.GetField(-1, names[i]) != LuaType.Table)
                {
                    state.Pop(1);
                    state.NewTable();
                    state.PushCopy(-1);
                    state.SetField(-3, names[i]);
                }
                state.Remove(-2);
            }
            state.PushCopy(classIndex);
            state.SetField(-2, names[names.Length - 1]);
            state.SetTop(classIndex - 1);
        }
    }
}
