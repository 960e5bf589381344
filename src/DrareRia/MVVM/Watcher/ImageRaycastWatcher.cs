/*
 * Turns the Image's raycastTarget on or off from a bool model, deciding whether it receives
 * pointer hits.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Image))]
    public class ImageRaycastWatcher : ComponentWatcher<Image>, INotifyModelChanged<bool>
    {
        public void OnModelChanged(bool value)
        {
            Target.raycastTarget = value;
        }
    }
}
