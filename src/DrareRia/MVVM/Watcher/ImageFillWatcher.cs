/*
 * Sets the Image's fillAmount from a float model value, which Unity clamps to 0..1.
 */
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [UnityEngine.RequireComponent(typeof(Image))]
    public class ImageFillWatcher : ComponentWatcher<Image>, INotifyModelChanged<float>
    {
        public void OnModelChanged(float value)
        {
            Target.fillAmount = value;
        }
    }
}
