/*
 * Animates a Text counting toward each new int value in at most MaxFadeCount steps, one every
 * 1/FPS seconds of real time; the first value is shown at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(Text))]
    public class NumberDanceWatcher : ComponentWatcher<Text>, INotifyModelChanged<int>
    {
        bool isFirstValue_ = true;
        int targetValue_;
        int currValue_;
        int increment_;
        public int FPS = 20;
        public int MaxFadeCount = 10;

        int updateCount_;
        float updateTime_;

        public void OnModelChanged(int value)
        {
            targetValue_ = value;

            if (isFirstValue_)
            {
                isFirstValue_ = false;
                currValue_ = targetValue_;
                Target.text = currValue_.ToString();
            }
            else
            {
                // A new value mid-animation restarts the steps from the currently displayed
                // number.
                var delta = targetValue_ - currValue_;
                var deltaAbs = Mathf.Abs(delta);
                if (deltaAbs < MaxFadeCount)
                {
                    updateCount_ = deltaAbs;
                }
                else
                {
                    updateCount_ = MaxFadeCount;
                }
                // Example: from 0 to 25 with MaxFadeCount 10 gives steps of 2; integer division
                // leaves a remainder, so the tenth step jumps from 18 to 25.
                increment_ = updateCount_ == 0 ? 0 : delta / updateCount_;
            }
        }

        void Update()
        {
            if (currValue_ == targetValue_) return;

            var time = Time.realtimeSinceStartup;
            // Frames closer than 1/FPS apart are skipped, such as 0.05 seconds at the default 20.
            if (time - updateTime_ < 1 / (float)FPS) return;

            updateTime_ = time;

            updateCount_--;
            if (updateCount_ > 0)
            {
                currValue_ += increment_;
            }
            else
            {
                currValue_ = targetValue_;
            }

            Target.text = currValue_.ToString();
        }
    }
}
