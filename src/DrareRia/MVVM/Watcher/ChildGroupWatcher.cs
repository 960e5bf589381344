/*
 * Shows exactly value children under this transform, cloning child 0 as a template when more are
 * needed, and hides or destroys the extras.
 */
using UnityEngine;
using DrareRia.MVVM;

namespace DrareRia.MVVM.Watcher
{
    public class ChildGroupWatcher : ViewWatcher, INotifyModelChanged<int>
    {
        public bool DestroyUnusedChild;

        public void OnModelChanged(int value)
        {
            // At least one child must exist, or GetChild throws.
            var modelChild = transform.GetChild(0);
            var childCount = transform.childCount;
            for (int index = 0; index < value; index++)
            {
                var child = index < childCount ? transform.GetChild(index) : GameObject.Instantiate(modelChild, transform);
                child.gameObject.SetActive(true);
            }

            // Example: with 5 children and value 2, indexes 4, 3 and 2 are handled here; with
            // value 7 this loop does nothing.
            for (int index = childCount - 1; index >= value; index--)
            {
                var child = this.transform.GetChild(index);
                // Child 0, the template, is only hidden.
                if (DestroyUnusedChild && index > 0)
                {
                    Destroy(child.gameObject);
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }
}
