/*
 * Replaces the Text component's contents with each string model value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Text))]
    public class TextWatcher : ComponentWatcher<Text>, INotifyModelChanged<string>
    {
        public void OnModelChanged(string value)
        {
            Target.text = value;
        }
    }
}
