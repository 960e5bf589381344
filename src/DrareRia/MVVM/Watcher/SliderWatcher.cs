/*
 * Binds a Slider's value both ways: model floats set it, and its onValueChanged event, hooked in
 * Start, is forwarded to OnViewChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Slider))]
    public class SliderWatcher : ComponentWatcher<Slider>, INotifyModelChanged<float>, INotifyViewChanged<float>
    {
        public void OnModelChanged(float value)
        {
            Target.value = value;
        }

        void Start()
        {
            Target.onValueChanged.AddListener(value => OnViewChanged?.Invoke(value));
        }

        public Action<float> OnViewChanged { get; set; }
    }
}
