/*
 * Repeats Callback while the pointer stays held: after 0.5 seconds it fires about every 0.1
 * seconds in unscaled time, so timeScale has no effect, and it stops on release or exit.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DrareRia.MVVM.Watcher
{
    public class LongPressWatcher : ViewWatcher, INotifyUnityAction<System.Action>, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public Action Callback { get; set; }

        float holdTime = 0.5f;
        float callbackInterval = 0.1f;

        bool isDown;
        float pressTime;
        float time;

        public void OnPointerUp(PointerEventData eventData)
        {
            isDown = false;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            isDown = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isDown = true;
            time = 0;
            pressTime = Time.unscaledTime;
        }

        void Update()
        {
            if (isDown && Time.unscaledTime - pressTime > holdTime)
            {
                time += Time.unscaledDeltaTime;

                // time resets after each call, so the first call comes just over 0.1 seconds after
                // the hold threshold.
                if (time > callbackInterval)
                {
                    time = 0;
                    Callback?.Invoke();
                }
            }
        }
    }
}
