/*
 * Binds a Toggle's isOn both ways: model bools set it, and its onValueChanged event, hooked in
 * Start, is forwarded to OnViewChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Toggle))]
    public class ToggleWatcher : ComponentWatcher<Toggle>, INotifyModelChanged<bool>, INotifyViewChanged<bool>
    {
        public void OnModelChanged(bool value)
        {
            Target.isOn = value;
        }

        void Start()
        {
            Target.onValueChanged.AddListener(value => OnViewChanged?.Invoke(value));
        }

        public Action<bool> OnViewChanged { get; set; }
    }
}
