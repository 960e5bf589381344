/*
 * Sets the Text component's color from a Color model value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Text))]
    public class TextColorWatcher : ComponentWatcher<Text>, INotifyModelChanged<Color>
    {
        public void OnModelChanged(Color color)
        {
            Target.color = color;
        }
    }
}
