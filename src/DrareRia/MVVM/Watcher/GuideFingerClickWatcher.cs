/*
 * Forwards the GuideFinger's click count changes to OnViewChanged, subscribing in Start after
 * Awake has cached Target.
 */
using System;
using UnityEngine;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(GuideFinger))]
    public class GuideFingerClickWatcher : ComponentWatcher<GuideFinger>, INotifyViewChanged<int>
    {
        public Action<int> OnViewChanged { get; set; }

        void Start()
        {
            Target.OnClickCountChanged += count => OnViewChanged?.Invoke(count);
        }
    }
}
