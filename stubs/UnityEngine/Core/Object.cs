// Stand-in for Unity's UnityEngine.Object: names, Instantiate (a clone of a whole hierarchy with its
// components and serialized fields), deferred Destroy, DontDestroyOnLoad, and Unity's null rules for
// destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        internal bool destroyed;

        public virtual string name { get; set; }

        public override string ToString()
        {
            // Unity's ToString puts the full type name in the parentheses, such as "Cube
            // (UnityEngine.GameObject)"; this stub puts only the short name, giving "Cube
            // (GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// A destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoop.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Unity applies this only to a root GameObject, or a component on one, and logs a
            // warning otherwise; this stub instead marks the root of whatever hierarchy it is
            // given.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        /// <summary>
        /// Clones the whole hierarchy of a GameObject or of a component's object, and returns the
        /// clone or the clone's matching component. References inside the hierarchy point at the
        /// clones.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            // Only GameObjects and components can be cloned here: any other Object, such as a
            // ScriptableObject, fails this cast, whereas Unity clones it.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            PlayerLoop.building++;
            GameObject clone;
            try
            {
                clone = CloneObject(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, pair.Value, c.GetType(), map);
                        FillSerialized(pair.Value);
                    }
                }
                if (parent != null)
                {
                    clone.transform.SetParent(parent, false);
                }
            }
            finally
            {
                PlayerLoop.building--;
            }
            clone.WakeHierarchy();
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.activeSelfValue = source.activeSelfValue;
            clone.layer = source.layer;
            map[source] = clone;
            Transform st = source.transform;
            Transform ct = clone.transform;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            map[st] = ct;
            foreach (var component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                if (copy is Behaviour b)
                {
                    b.enabledValue = ((Behaviour)component).enabledValue;
                }
                clone.AddComponentInternal(copy);
                map[component] = copy;
            }
            foreach (Transform child in st.children)
            {
                GameObject childClone = CloneObject(child.gameObject, map);
                childClone.transform.SetParentInternal(ct);
            }
            return clone;
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            return field.IsPublic || field.IsDefined(typeof(SerializeField));
        }

        /// <summary>
        /// As Unity's serializer does, gives each null serialized field of a [Serializable] class
        /// type of the project's an instance.
        /// </summary>
        internal static void FillSerialized(object obj)
        {
            for (var t = obj.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = field.FieldType;
                    if (IsSerialized(field) && field.GetValue(obj) == null && type.IsClass && !type.IsAbstract
                        && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly
                        && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type))
                    {
                        field.SetValue(obj, Activator.CreateInstance(type, true));
                    }
                }
            }
        }

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>
        /// Values are copied as Unity serializes them: object references remapped into the clone,
        /// arrays, lists and serializable classes copied, anything else left as constructed.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A struct is returned as it is, so object references held inside a serializable
            // struct still point at the originals, whereas Unity remaps them into the clone.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute)) && !(value is Delegate))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, type, map);
                return copy;
            }
            // A serialized field of a type Unity cannot serialize, such as a Dictionary, is set to
            // null in the clone; Unity leaves such a field as the clone's constructor made it.
            return null;
        }
    }
}
