// Stand-in for Unity's GameObject: components (RequireComponent honoured), activation, layer, Find
// by name or path, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isTemplate;
        internal bool keptOnLoad;
        readonly Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transformValue = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            AddComponentInternal(transformValue);
            PlayerLoop.objects.Add(this);
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        /// <summary>
        /// Any int is stored. Unity accepts only layers 0 to 31 and logs an error for any other
        /// value.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isTemplate || destroyed)
                {
                    return false;
                }
                for (var t = transformValue; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfValue)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Activation changes run Awake and OnEnable, or OnDisable, on the components whose
        /// activeInHierarchy changed; deactivation stops their coroutines.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            var affected = new List<GameObject>();
            CollectHierarchy(affected);
            var before = affected.Select(go => go.activeInHierarchy).ToList();
            activeSelfValue = value;
            if (wasActive == activeInHierarchy)
            {
                return;
            }
            for (int i = 0; i < affected.Count; i++)
            {
                if (before[i] && !affected[i].activeInHierarchy)
                {
                    affected[i].Disable();
                }
            }
            if (value)
            {
                WakeHierarchy();
            }
        }

        internal void CollectHierarchy(List<GameObject> list)
        {
            list.Add(this);
            foreach (var child in transformValue.children)
            {
                child.gameObject.CollectHierarchy(list);
            }
        }

        void Disable()
        {
            foreach (var component in components.ToArray())
            {
                if (component is Behaviour b && b.awoken)
                {
                    if (b.onEnableSent)
                    {
                        b.onEnableSent = false;
                        PlayerLoop.SendMessage(b, "OnDisable");
                    }
                    (b as MonoBehaviour)?.StopAllCoroutines();
                }
            }
        }

        /// <summary>
        /// Runs Awake, then OnEnable, on every component of the active part of this hierarchy that
        /// has not woken yet.
        /// </summary>
        internal void WakeHierarchy()
        {
            if (PlayerLoop.building > 0 || !activeInHierarchy)
            {
                return;
            }
            var all = new List<GameObject>();
            CollectHierarchy(all);
            foreach (var go in all)
            {
                if (go.activeInHierarchy)
                {
                    foreach (var component in go.components.ToArray())
                    {
                        go.Wake(component);
                    }
                }
            }
        }

        void Wake(Component component)
        {
            if (component is Behaviour b && activeInHierarchy && !component.destroyed)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    PlayerLoop.SendMessage(b, "Awake");
                }
                if (b.enabledValue && activeInHierarchy && !b.onEnableSent)
                {
                    b.onEnableSent = true;
                    PlayerLoop.SendMessage(b, "OnEnable");
                }
            }
        }

        internal void AddComponentInternal(Component component)
        {
            component.gameObjectValue = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type of each RequireComponent attribute is added. Unity also adds the
            // second and third types that the attribute can name.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Object.FillSerialized(component);
            AddComponentInternal(component);
            if (PlayerLoop.building == 0)
            {
                Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// Depth first, this object first; inactive objects are skipped unless asked for.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var all = new List<GameObject>();
            CollectHierarchy(all);
            return all.Where(go => includeInactive || go.activeInHierarchy || go.isTemplate && go.activeSelfValue)
                .SelectMany(go => go.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Calls the named method on every behaviour of this object that has one.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (var component in components.ToArray())
            {
                if (component is MonoBehaviour b)
                {
                    found |= PlayerLoop.SendMessage(b, methodName, value);
                }
            }
            if (!found)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Finds an active scene object by name, or by a path of names from a root ("a/b").
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (var go in PlayerLoop.objects)
            {
                if (go.transform.parent == null && go.activeInHierarchy && go.name == parts[0])
                {
                    var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                    if (t != null && t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                }
            }
            if (parts.Length == 1)
            {
                return PlayerLoop.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
            }
            return null;
        }
    }
}
