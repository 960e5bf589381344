/*
 * Binds an InputField's text both ways: model strings replace the text, and onValueChanged, hooked
 * in Start, forwards each edit to OnViewChanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(InputField))]
    public class InputFieldWatcher : ComponentWatcher<InputField>, INotifyModelChanged<string>, INotifyViewChanged<string>
    {
        public void OnModelChanged(string value)
        {
            Target.text = value;
        }

        void Start()
        {
            Target.onValueChanged.AddListener(value => OnViewChanged?.Invoke(value));
        }

        public Action<string> OnViewChanged { get; set; }
    }
}
