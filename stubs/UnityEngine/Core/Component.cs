// Stand-in for Unity's Component, Behaviour and MonoBehaviour, with coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transform; }
        }

        public override string name
        {
            get { return gameObjectValue?.name; }
            set { gameObjectValue.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken;
        internal bool onEnableSent;
        internal bool started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (!awoken || !gameObject.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    onEnableSent = true;
                    PlayerLoop.SendMessage(this, "OnEnable");
                }
                else
                {
                    onEnableSent = false;
                    PlayerLoop.SendMessage(this, "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine to its first yield now; the rest runs in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine, this);
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                // Unity returns null when the object is inactive. This stub returns a Coroutine
                // that is never added to the list and never runs.
                return coroutine;
            }
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            foreach (var coroutine in coroutines)
            {
                coroutine.done = true;
            }
            coroutines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running routine: null waits a frame, WaitForSeconds waits scaled time.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        readonly IEnumerator routine;
        readonly MonoBehaviour owner;
        internal bool done;
        float resumeTime;
        int resumeFrame;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner)
        {
            this.routine = routine;
            this.owner = owner;
        }

        internal void Tick()
        {
            if (done || Time.time < resumeTime || Time.frameCount < resumeFrame)
            {
                return;
            }
            Step();
        }

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                owner.coroutines.Remove(this);
                return;
            }
            switch (routine.Current)
            {
                case WaitForSeconds wait:
                    resumeTime = Time.time + wait.seconds;
                    break;
                // Unity waits for a yielded Coroutine to finish and handles other instructions,
                // such as WaitForEndOfFrame, in their own way. Here every value other than
                // WaitForSeconds, a Coroutine included, resumes on the next frame.
                default:
                    resumeFrame = Time.frameCount + 1;
                    break;
            }
        }
    }
}
