// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject): a Java class name
// resolves to the C# stand-in class of the same full name, whose static members are called by
// reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly Type type;
        internal readonly object instance;

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            type = instance?.GetType();
        }

        protected AndroidJavaObject(Type type)
        {
            this.type = type;
        }

        static object Unwrap(object arg)
        {
            return arg is AndroidJavaObject o && !(arg is AndroidJavaClass) ? o.instance : arg;
        }

        MethodInfo Method(string methodName, object[] args)
        {
            // The method is picked by name and argument count alone, and the first match wins;
            // argument types are not checked. Unity's bridge picks the Java method from a
            // signature built from the argument types.
            var method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                // Unity reports Java errors as AndroidJavaException. This stub throws a plain
                // Exception that carries the same Java-style message.
                throw new Exception("java.lang.NoSuchMethodError: no static method " + methodName + " in " + type.FullName);
            }
            return method;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return (ReturnType)Invoke(methodName, args);
        }

        object Invoke(string methodName, object[] args)
        {
            try
            {
                return Method(methodName, args).Invoke(null, args.Select(Unwrap).ToArray());
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // A name with no public static field or property leaves member null, so the cast on
            // the next line throws NullReferenceException. Unity throws AndroidJavaException for a
            // missing Java field.
            var member = type.GetMember(fieldName, BindingFlags.Public | BindingFlags.Static).FirstOrDefault();
            object value = member is PropertyInfo p ? p.GetValue(null) : ((FieldInfo)member).GetValue(null);
            if (typeof(FieldType) == typeof(AndroidJavaObject))
            {
                return (FieldType)(object)(value == null ? null : new AndroidJavaObject(value));
            }
            return (FieldType)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className))
        {
        }

        static Type Find(string className)
        {
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }
    }
}

namespace com.unity3d.player
{
    /// <summary>
    /// Stand-in for the Java side of the Unity player: the current activity, and messages to a
    /// GameObject by name.
    /// </summary>
    public static class UnityPlayer
    {
        public static object currentActivity { get; } = new object();

        public static void UnitySendMessage(string objectName, string method, string message)
        {
            var go = UnityEngine.GameObject.Find(objectName);
            if (go == null)
            {
                UnityEngine.Debug.LogWarning("UnitySendMessage: object " + objectName + " not found!");
                return;
            }
            // The message is delivered at once, inside this call. On a device, UnitySendMessage
            // queues the message and delivers it later on Unity's main thread.
            go.SendMessage(method, message);
        }
    }
}
