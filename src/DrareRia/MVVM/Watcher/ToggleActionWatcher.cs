/*
 * Passes each Toggle state change to Callback, hooked in Start; unlike ToggleWatcher it takes no
 * model value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Toggle))]
    public class ToggleActionWatcher : ComponentWatcher<Toggle>, INotifyUnityAction<Action<bool>>
    {
        public Action<bool> Callback { get; set; }

        void Start()
        {
            Target.onValueChanged.AddListener(value => Callback?.Invoke(value));
        }
    }
}
