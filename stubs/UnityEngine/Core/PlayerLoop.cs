// Stand-in for Unity's player loop, driven by the host: each Frame call advances the clock and runs
// Starts, Updates, coroutines and pending loads, then destroys what was destroyed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Action> endOfFrame = new List<Action>();
        internal static int building;
        static readonly Dictionary<(Type, string, bool), MethodInfo> messages = new Dictionary<(Type, string, bool), MethodInfo>();

        /// <summary>
        /// Advances one frame of deltaTime seconds (scaled by Time.timeScale).
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            // Unity clamps deltaTime to Time.maximumDeltaTime; here any step, however large, is
            // used unclamped.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            var behaviours = Behaviours();
            foreach (var b in behaviours)
            {
                // One destroyed before its first frame is gone at the end of this one, unstarted.
                if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed && !DestroyQueued(b))
                {
                    b.started = true;
                    SendMessage(b, "Start");
                }
            }
            // Only Start and Update run each frame: no FixedUpdate or LateUpdate is ever sent,
            // unlike Unity.
            foreach (var b in behaviours)
            {
                if (b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    SendMessage(b, "Update");
                }
            }
            foreach (var b in behaviours)
            {
                foreach (var coroutine in b.coroutines.ToArray())
                {
                    if (!b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        coroutine.Tick();
                    }
                }
            }
            var pending = endOfFrame.ToArray();
            endOfFrame.Clear();
            foreach (var action in pending)
            {
                action();
            }
            DestroyPending();
        }

        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        /// <summary>
        /// Destroys every scene object at once and restarts the clock.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            DestroyPending();
            endOfFrame.Clear();
            Time.frameCount = 0;
            Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
            Time.timeScale = 1f;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool DestroyQueued(Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
            {
                if (destroyQueue.Contains(t.gameObject))
                {
                    return true;
                }
            }
            return destroyQueue.Contains(c);
        }

        internal static void DestroyPending()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var obj in batch)
                {
                    if (obj.destroyed)
                    {
                        continue;
                    }
                    if (obj is GameObject go)
                    {
                        DestroyGameObject(go);
                    }
                    else if (obj is Component c)
                    {
                        DestroyComponent(c);
                        c.gameObject.components.Remove(c);
                    }
                    else
                    {
                        obj.destroyed = true;
                    }
                }
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            go.CollectHierarchy(all);
            foreach (var each in all)
            {
                foreach (var c in each.components.ToArray())
                {
                    DestroyComponent(c);
                }
            }
            foreach (var each in all)
            {
                each.destroyed = true;
                objects.Remove(each);
            }
            go.transform.SetParentInternal(null);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                if (b.onEnableSent)
                {
                    b.onEnableSent = false;
                    SendMessage(b, "OnDisable");
                }
                (b as MonoBehaviour)?.StopAllCoroutines();
                SendMessage(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        /// <summary>
        /// Calls the named method of the most-derived class that declares it, private ones
        /// included; returns whether there was one.
        /// </summary>
        internal static bool SendMessage(Component target, string methodName, object value = null)
        {
            var key = (target.GetType(), methodName, value != null);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = target.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1 && !m.IsGenericMethod)
                        .OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1).FirstOrDefault();
                }
                messages[key] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                // An exception thrown by the method is logged here as LogType.Error, whereas Unity
                // reports it as LogType.Exception.
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a message is logged and the loop goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }
}
