/*
 * Binds a Dropdown's index both ways: model values set it, and its onValueChanged event, hooked in
 * Start, is forwarded to OnViewChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Dropdown))]
    public class DropdownWatcher : ComponentWatcher<Dropdown>, INotifyModelChanged<int>, INotifyViewChanged<int>
    {
        public void OnModelChanged(int value)
        {
            Target.value = value;
        }

        void Start()
        {
            Target.onValueChanged.AddListener(value => OnViewChanged?.Invoke(value));
        }

        public Action<int> OnViewChanged { get; set; }
    }
}
