/*
 * Shows or hides this GameObject to match a bool model value.
 */
namespace DrareRia.MVVM.Watcher
{
    public class GameObjectWatcher : ViewWatcher, INotifyModelChanged<bool>
    {
        public void OnModelChanged(bool value)
        {
            gameObject.SetActive(value);
        }
    }
}
