/*
 * Base watcher caching the same object's component of type T in Awake.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace DrareRia.MVVM.Watcher
{
    public class ComponentWatcher<T> : ViewWatcher
    {
        [ReadOnly] public T Target;

        void Awake()
        {
            Target = GetComponent<T>();
        }
    }
}
