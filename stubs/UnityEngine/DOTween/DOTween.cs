// Stand-in for the DOTween library (DG.Tweening): float, rotation and cubic bezier path tweens,
// sequences, eases and completion callbacks, advanced every frame by a behaviour of its own.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public delegate void TweenCallback();

    public enum Ease
    {
        Linear = 1,
        OutQuad = 6,
    }

    public enum PathType
    {
        CubicBezier = 2,
    }

    public enum PathMode
    {
        Full3D = 1,
    }

    public abstract class Tween
    {
        internal Object target;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool started;
        internal bool complete;

        internal abstract void Begin();

        internal abstract void Apply(float t);

        /// <summary>
        /// Moves the tween on by dt and returns the time left over once it completes.
        /// </summary>
        internal virtual float Advance(float dt)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += dt;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            Apply(ease == Ease.Linear ? t : t * (2 - t));
            if (elapsed >= duration)
            {
                complete = true;
                onComplete?.Invoke();
                return elapsed - duration;
            }
            return -1;
        }
    }

    public class Tweener : Tween
    {
        readonly System.Action begin;
        readonly System.Action<float> apply;

        internal Tweener(Object target, float duration, System.Action begin, System.Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override void Begin()
        {
            begin();
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    /// <summary>
    /// Plays its tweens one after another.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> tweens = new List<Tween>();
        int current;

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            tweens.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Begin()
        {
        }

        /// <summary>
        /// A sequence's own ease has no effect here because this Apply is empty, whereas in DOTween
        /// SetEase on a sequence eases its whole timeline.
        /// </summary>
        internal override void Apply(float t)
        {
        }

        internal override float Advance(float dt)
        {
            while (current < tweens.Count)
            {
                float left = tweens[current].Advance(dt);
                if (left < 0)
                {
                    return -1;
                }
                current++;
                dt = left;
            }
            complete = true;
            onComplete?.Invoke();
            return dt;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            DOTween.Add(t);
            return t;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();
        static GameObject runner;

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(runner);
                playing.Clear();
            }
            if (!playing.Contains(t))
            {
                playing.Add(t);
            }
        }

        internal static void Remove(Tween t)
        {
            playing.Remove(t);
        }

        internal static void Update(float dt)
        {
            foreach (var t in playing.ToArray())
            {
                // A tween whose target was destroyed is killed.
                if (!ReferenceEquals(t.target, null) && t.target == null)
                {
                    playing.Remove(t);
                    continue;
                }
                t.Advance(dt);
                if (t.complete)
                {
                    playing.Remove(t);
                }
            }
        }

        public static Sequence Sequence()
        {
            // A sequence made here is not put on the playing list, so it does nothing until Play
            // is called on it; in DOTween a new sequence plays by default.
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0;
            return new Tweener(null, duration, () => start = getter(), t => setter(start + (endValue - start) * t)).Play();
        }
    }

    /// <summary>
    /// The behaviour that advances the tweens each frame.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Turns each local euler angle the short way round to its target.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = Vector3.zero;
            return new Tweener(target, duration, () => start = target.localEulerAngles, t =>
            {
                target.localEulerAngles = new Vector3(Turn(start.x, endValue.x, t), Turn(start.y, endValue.y, t), Turn(start.z, endValue.z, t));
            }).Play();
        }

        static float Turn(float from, float to, float t)
        {
            float delta = ((to - from) % 360 + 540) % 360 - 180;
            return from + delta * t;
        }

        /// <summary>
        /// A cubic bezier path: each segment is given as its end point, then its first and second
        /// control points; the path starts at the current position.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            Vector3 start = Vector3.zero;
            // pathType, pathMode and resolution are ignored in this stub, and each segment gets an
            // equal share of the time, whereas DOTween moves along the path at constant speed by
            // its length.
            return new Tweener(target, duration, () => start = target.position, t =>
            {
                int segments = path.Length / 3;
                float scaled = t * segments;
                int i = Mathf.Clamp((int)scaled, 0, segments - 1);
                float u = scaled - i;
                Vector3 p0 = i == 0 ? start : path[i * 3 - 3];
                Vector3 c1 = path[i * 3 + 1];
                Vector3 c2 = path[i * 3 + 2];
                Vector3 p1 = path[i * 3];
                float v = 1 - u;
                target.position = v * v * v * p0 + 3 * v * v * u * c1 + 3 * v * u * u * c2 + u * u * u * p1;
            }).Play();
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions
    {
    }
}
