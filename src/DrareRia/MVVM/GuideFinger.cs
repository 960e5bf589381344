using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrareRia.MVVM
{
    /// <summary>
    /// The tutorial's finger: it follows a UI target and counts the clicks made on it while it
    /// has one.
    /// </summary>
    public class GuideFinger : MonoBehaviour, IPointerClickHandler
    {
        RectTransform target_;
        int clickCount_;

        /// <summary>
        /// Raised with the new count on each click.
        /// </summary>
        public event Action<int> OnClickCountChanged;

        /// <summary>
        /// Points at the target from the next frame and starts a new count.
        /// </summary>
        public void SetTarget(RectTransform target)
        {
            target_ = target;
            clickCount_ = 0;
        }

        public void RemoveTarget()
        {
            target_ = null;
        }

        void Update()
        {
            if (target_)
            {
                transform.position = target_.position;
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!target_)
            {
                return;
            }
            clickCount_++;
            OnClickCountChanged?.Invoke(clickCount_);
        }
    }
}
