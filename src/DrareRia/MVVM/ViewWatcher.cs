using UnityEngine;

namespace DrareRia.MVVM
{
    /// <summary>
    /// Base of the watchers: a behaviour that puts model values on the view and reports the
    /// view's changes.
    /// </summary>
    public class ViewWatcher : MonoBehaviour
    {
    }
}
