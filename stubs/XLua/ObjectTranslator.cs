// Stand-in for XLua's ObjectTranslator: moves values between C# and the Lua stack of one LuaEnv.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// Converts between C# and Lua: nil, booleans, numbers (to any numeric type or enum), strings,
    /// tables (LuaTable), functions (LuaFunction, or a delegate bound to the matching Action/Func of
    /// LuaFunction), and any other C# object, enums included, as a userdata that comes back as the
    /// same object (the same object is the same userdata while Lua holds it).
    /// </summary>
    public partial class ObjectTranslator
    {
        /// <summary>
        /// Helpers run once per state. The trampoline of a C# function returns the sentinel and a
        /// message for a Lua error; the Lua closure around it raises that error, so the longjmp of
        /// error() runs through Lua's own frames only.
        /// </summary>
        const string HelperChunk = @"
local sentinel = {}
local error, select, rawequal = error, select, rawequal
local function check(...)
    if rawequal((...), sentinel) then
        error(select(2, ...), 0)
    end
    return ...
end
return sentinel,
    function(f) return function(...) return check(f(...)) end end,
    setmetatable({}, { __mode = 'v' }),
    function(t, k) return t[k] end,
    function(t, path)
        for k in string.gmatch(path, '[^%.]+') do
            t = t[k]
        end
        return t
    end,
    function(e) return function() return e end end";

        static readonly KeraLua.LuaFunction callCS = CallCS;
        static readonly KeraLua.LuaFunction collect = Collect;
        static readonly KeraLua.LuaFunction toString = ObjectToString;

        readonly LuaEnv luaEnv;
        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(new ObjectComparer());
        readonly Dictionary<Type, int> metatableRefs = new Dictionary<Type, int>();
        int nextObjectId = 1;

        readonly int sentinelRef;
        readonly int wrapRef;
        readonly int cacheRef;
        internal readonly int indexRef;
        internal readonly int pathRef;
        internal readonly int envCellRef;

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            state.LoadBuffer(Encoding.UTF8.GetBytes(HelperChunk), "xlua helpers");
            state.Call(0, 6);
            envCellRef = state.Ref(LuaRegistry.Index);
            pathRef = state.Ref(LuaRegistry.Index);
            indexRef = state.Ref(LuaRegistry.Index);
            cacheRef = state.Ref(LuaRegistry.Index);
            wrapRef = state.Ref(LuaRegistry.Index);
            sentinelRef = state.Ref(LuaRegistry.Index);
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            v = (T)GetObject(L, index, typeof(T));
        }

        /// <summary>
        /// The value at index as type; nil gives null or the type's default. Throws
        /// InvalidCastException when the value does not fit.
        /// </summary>
        public object GetObject(IntPtr L, int index, Type type)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            index = state.AbsIndex(index);
            LuaType luaType = state.Type(index);
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                if (luaType == LuaType.Nil || luaType == LuaType.None)
                {
                    return null;
                }
                type = underlying;
            }
            switch (luaType)
            {
                case LuaType.None:
                case LuaType.Nil:
                    return type.IsValueType ? Activator.CreateInstance(type) : null;
                case LuaType.Boolean:
                    if (type == typeof(object))
                    {
                        return state.ToBoolean(index);
                    }
                    break;
                case LuaType.Number:
                    if (type == typeof(object))
                    {
                        return state.IsInteger(index) ? (object)state.ToInteger(index) : state.ToNumber(index);
                    }
                    if (type.IsEnum)
                    {
                        return Enum.ToObject(type, state.IsInteger(index) ? state.ToInteger(index) : (long)state.ToNumber(index));
                    }
                    if (type == typeof(string))
                    {
                        state.PushCopy(index);
                        string text = ToText(state, -1);
                        state.Pop(1);
                        return text;
                    }
                    if (type == typeof(decimal) || (type.IsPrimitive && type != typeof(bool) && type != typeof(char) && type != typeof(IntPtr) && type != typeof(UIntPtr)))
                    {
                        if (state.IsInteger(index))
                        {
                            return Convert.ChangeType(state.ToInteger(index), type);
                        }
                        double number = state.ToNumber(index);
                        bool real = type == typeof(float) || type == typeof(double) || type == typeof(decimal);
                        return Convert.ChangeType(real ? number : Math.Truncate(number), type);
                    }
                    break;
                case LuaType.String:
                    if (type == typeof(string) || type == typeof(object))
                    {
                        return ToText(state, index);
                    }
                    break;
                case LuaType.Table:
                    if (type == typeof(LuaTable) || type == typeof(object))
                    {
                        state.PushCopy(index);
                        return new LuaTable(state.Ref(LuaRegistry.Index), luaEnv);
                    }
                    break;
                case LuaType.Function:
                    if (type == typeof(LuaFunction) || type == typeof(object) || typeof(Delegate).IsAssignableFrom(type))
                    {
                        state.PushCopy(index);
                        LuaFunction function = new LuaFunction(state.Ref(LuaRegistry.Index), luaEnv);
                        return typeof(Delegate).IsAssignableFrom(type) ? Bind(function, type) : function;
                    }
                    break;
                case LuaType.UserData:
                    object obj = SafeGetCSObj(L, index);
                    if (obj != null && type.IsInstanceOfType(obj))
                    {
                        return obj;
                    }
                    break;
            }
            if (type == typeof(bool))
            {
                return state.ToBoolean(index);
            }
            if (type == typeof(object))
            {
                return null;
            }
            throw new InvalidCastException("Lua " + luaType + " can not be converted to " + type);
        }

        /// <summary>
        /// A delegate of type calling function through its Action or Func overload with as many
        /// arguments.
        /// </summary>
        static Delegate Bind(LuaFunction function, Type type)
        {
            MethodInfo invoke = type.GetMethod("Invoke");
            Type[] types = invoke.GetParameters().Select(parameter => parameter.ParameterType).ToArray();
            bool hasResult = invoke.ReturnType != typeof(void);
            if (hasResult)
            {
                types = types.Append(invoke.ReturnType).ToArray();
            }
            foreach (MethodInfo method in typeof(LuaFunction).GetMethods())
            {
                if (method.Name == (hasResult ? "Func" : "Action")
                    && method.GetParameters().Length == invoke.GetParameters().Length
                    && (method.IsGenericMethodDefinition ? method.GetGenericArguments().Length : 0) == types.Length)
                {
                    return Delegate.CreateDelegate(type, function, types.Length == 0 ? method : method.MakeGenericMethod(types));
                }
            }
            throw new InvalidCastException("no Action or Func of LuaFunction fits " + type);
        }

        public void PushByType<T>(IntPtr L, T v)
        {
            PushAny(L, v);
        }

        /// <summary>
        /// Pushes o as its Lua value: null as nil, booleans, numbers, strings, LuaTable and
        /// LuaFunction as themselves, any other object as a userdata.
        /// </summary>
        public void PushAny(IntPtr L, object o)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            switch (o)
            {
                case null:
                    state.PushNil();
                    break;
                case bool b:
                    state.PushBoolean(b);
                    break;
                case string s:
                    state.PushBuffer(Encoding.UTF8.GetBytes(s));
                    break;
                case LuaBase luaBase:
                    luaBase.push(L);
                    break;
                case sbyte or byte or short or ushort or int or uint or long:
                    state.PushInteger(Convert.ToInt64(o));
                    break;
                case ulong u:
                    state.PushInteger(unchecked((long)u));
                    break;
                case float or double or decimal:
                    state.PushNumber(Convert.ToDouble(o));
                    break;
                default:
                    PushObject(state, o);
                    break;
            }
        }

        /// <summary>
        /// Pushes the userdata of o, the one Lua already holds if any.
        /// </summary>
        void PushObject(KeraLua.Lua state, object o)
        {
            int id;
            if (reverseMap.TryGetValue(o, out id))
            {
                state.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (state.RawGetInteger(-1, id) != LuaType.Nil)
                {
                    state.Remove(-2);
                    return;
                }
                state.Pop(2);
            }
            id = nextObjectId++;
            objects[id] = o;
            reverseMap[o] = id;
            Marshal.WriteInt32(state.NewUserData(sizeof(int)), id);
            Type type = o.GetType();
            if (!metatableRefs.ContainsKey(type))
            {
                PushNewMetatable(state.Handle, type, 0);
                metatableRefs[type] = state.Ref(LuaRegistry.Index);
            }
            state.RawGetInteger(LuaRegistry.Index, metatableRefs[type]);
            state.SetMetaTable(-2);
            state.RawGetInteger(LuaRegistry.Index, cacheRef);
            state.PushCopy(-2);
            state.RawSetInteger(-2, id);
            state.Pop(1);
        }

        /// <summary>
        /// Pushes a new metatable for the userdata of type's objects: it marks them as C# objects,
        /// lets their object go when collected and shows it with tostring.
        /// </summary>
        internal void PushNewMetatable(IntPtr L, Type type, int size)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            state.CreateTable(0, size + 4);
            state.PushBoolean(true);
            state.SetField(-2, "__cs");
            state.PushString(type.FullName);
            state.SetField(-2, "__name");
            state.PushCFunction(collect);
            state.SetField(-2, "__gc");
            state.PushCFunction(toString);
            state.SetField(-2, "__tostring");
        }

        /// <summary>
        /// Makes the metatable at the top the one type's objects get, and pops it.
        /// </summary>
        internal void SetTypeMetatable(IntPtr L, Type type)
        {
            metatableRefs[type] = LuaDLL.Lua.State(L).Ref(LuaRegistry.Index);
        }

        /// <summary>
        /// The C# object of the userdata at index, or null when it is no C# object.
        /// </summary>
        internal object SafeGetCSObj(IntPtr L, int index)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            if (state.Type(index) != LuaType.UserData || !state.GetMetaTable(index))
            {
                return null;
            }
            bool ours = state.GetField(-1, "__cs") == LuaType.Boolean;
            state.Pop(2);
            object obj;
            return ours && objects.TryGetValue(Marshal.ReadInt32(state.ToUserData(index)), out obj) ? obj : null;
        }

        /// <summary>
        /// Pushes func as a Lua function: a trampoline that calls it, inside a Lua closure that raises
        /// the error the function reports with luaL_error.
        /// </summary>
        internal void PushCSFunction(IntPtr L, LuaDLL.lua_CSFunction func)
        {
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            state.RawGetInteger(LuaRegistry.Index, wrapRef);
            PushAny(L, func);
            state.PushCClosure(callCS, 1);
            state.Call(1, 1);
        }

        /// <summary>
        /// The trampoline: calls the C# function in upvalue 1. Its luaL_error, or an exception, is
        /// returned as the sentinel and the message for the Lua closure to raise.
        /// </summary>
        static int CallCS(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            int result;
            try
            {
                var func = (LuaDLL.lua_CSFunction)translator.SafeGetCSObj(L, KeraLua.Lua.UpValueIndex(1));
                result = func(L);
            }
            catch (Exception e)
            {
                translator.PushAny(L, "c# exception:" + e.Message);
                result = LuaDLL.Lua.ErrorResult;
            }
            if (result != LuaDLL.Lua.ErrorResult)
            {
                return result;
            }
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            state.RawGetInteger(LuaRegistry.Index, translator.sentinelRef);
            state.Insert(-2);
            return 2;
        }

        /// <summary>
        /// __gc: lets the C# object of a collected userdata go.
        /// </summary>
        static int Collect(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            KeraLua.Lua state = LuaDLL.Lua.State(L);
            int id = Marshal.ReadInt32(state.ToUserData(1));
            object obj;
            if (translator != null && translator.objects.Remove(id, out obj))
            {
                int current;
                if (translator.reverseMap.TryGetValue(obj, out current) && current == id)
                {
                    translator.reverseMap.Remove(obj);
                }
            }
            return 0;
        }

        /// <summary>
        /// __tostring: the C# object's ToString.
        /// </summary>
        static int ObjectToString(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            object obj = translator.SafeGetCSObj(L, 1);
            string text;
            try
            {
                text = obj == null ? "null" : obj.ToString();
            }
            catch (Exception e)
            {
                text = obj.GetType().FullName + " (" + e.Message + ")";
            }
            translator.PushAny(L, text);
            return 1;
        }

        /// <summary>
        /// The values above oldTop, in the default mapping, popped; null when there are none.
        /// </summary>
        public object[] popValues(IntPtr L, int oldTop)
        {
            return popValues(L, oldTop, Type.EmptyTypes);
        }

        /// <summary>
        /// The values above oldTop, each converted to the matching entry of popTypes (the default
        /// mapping past its end), popped; null when there are none.
        /// </summary>
        public object[] popValues(IntPtr L, int oldTop, Type[] popTypes)
        {
            int newTop = LuaDLL.Lua.lua_gettop(L);
            if (newTop == oldTop)
            {
                return null;
            }
            try
            {
                object[] values = new object[newTop - oldTop];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = GetObject(L, oldTop + 1 + i, i < popTypes.Length ? popTypes[i] : typeof(object));
                }
                return values;
            }
            finally
            {
                LuaDLL.Lua.lua_settop(L, oldTop);
            }
        }

        /// <summary>
        /// The string at index (UTF-8).
        /// </summary>
        static string ToText(KeraLua.Lua state, int index)
        {
            return Encoding.UTF8.GetString(state.ToBuffer(index, false));
        }

        /// <summary>
        /// Equal values are one object; other objects only by reference, as a destroyed engine
        /// object equals null.
        /// </summary>
        sealed class ObjectComparer : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b)
            {
                return a is ValueType ? a.Equals(b) : ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return o is ValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
