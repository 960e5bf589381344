/*
 * Points the GuideFinger at the UI object found by a path string, or removes its target when the
 * path is empty; an unknown path or a missing RectTransform logs an error and keeps the current
 * target.
 */
using UnityEngine;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(GuideFinger))]
    public class GuideFingerTargetWatcher : ComponentWatcher<GuideFinger>, INotifyModelChanged<string>
    {
        public void OnModelChanged(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                Target.RemoveTarget();
                return;
            }

            var target = GameObject.Find(path);
            if (target == null)
            {
                Debug.LogError($"{path} not found");
                return;
            }

            var trans = target.GetComponent<RectTransform>();
            if (trans == null)
            {
                Debug.LogError($"{path} require RectTransform");
                return;
            }

            Target.SetTarget(trans);
        }
    }
}
