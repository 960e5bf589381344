/*
 * Health bar whose green part jumps to the new ratio at once while the red part catches up after a
 * short delay, so recent damage shows as a red strip. Each UpdateBlood shows the bar and restarts
 * both countdowns; Update hides it after HiddenTime seconds without updates unless Init asked for
 * it to stay visible.
 */
using System.Numerics;
using UnityEngine;

namespace TDBattle
{
    public class BloodBar : MonoBehaviour
    {
        public GameObject mBloodgreen;
        public GameObject mBloodred;
        private BigInteger mBeforeBlood;
        private BigInteger mBeforBloodMax;
        private float mRedBloodTimeLeft;
        private float mRedBloodTimeShow = 0.5f;
        private float mHiddenTimeLeft;
        private float mHiddenTime = 3.0f;
        private bool mIsCountRed;
        private bool mIsShow;
        private bool alwaysShow;

        public float HiddenTime
        {
            get => mHiddenTime;
            set => mHiddenTime = value;
        }

        void Update()
        {
            if (mRedBloodTimeLeft > 0)
            {
                mRedBloodTimeLeft -= Time.deltaTime;
            }

            if (mIsCountRed)
            {
                if (mRedBloodTimeLeft <= 0)
                {
                    // Half a second after the last update the red bar snaps to the stored ratio,
                    // e.g. 30 of 120 gives scale 0.25.
                    mBloodred.transform.localScale = new Vector3((float)((double)mBeforeBlood / (double)mBeforBloodMax), 1, 1);
                    mIsCountRed = false;
                }
            }

            if (mHiddenTimeLeft > 0)
            {
                mHiddenTimeLeft -= Time.deltaTime;
            }

            // Bars set to always show never hide on this timer.
            if (mIsShow && mHiddenTimeLeft <= 0 && !alwaysShow)
            {
                this.gameObject.SetActive(false);
                mIsShow = false;
            }
        }

        public void UpdateBlood(BigInteger blood, BigInteger bloodMax)
        {
            if (!mIsShow)
            {
                mIsShow = true;
                this.gameObject.SetActive(true);
            }

            // At zero or negative health the object is deactivated, which also stops its Update.
            if (blood <= 0)
            {
                this.gameObject.SetActive(false);
            }

            // BigInteger values are converted to double before dividing, since BigInteger division
            // would truncate to a whole number.
            mBloodgreen.transform.localScale = new Vector3((float)((double)blood / (double)bloodMax), 1, 1);
            mBeforeBlood = blood;
            mBeforBloodMax = bloodMax;
            mRedBloodTimeLeft = mRedBloodTimeShow;
            mHiddenTimeLeft = mHiddenTime;
            mIsCountRed = true;
        }

        public void Init(bool alwaysShow)
        {
            mIsShow = alwaysShow;
            this.alwaysShow = alwaysShow;
            mBloodgreen.transform.localScale = Vector3.one;
            mBloodred.transform.localScale = Vector3.one;
            // Both bars start full; a bar that is not always shown stays hidden until the first
            // UpdateBlood.
            this.gameObject.SetActive(mIsShow);
        }
    }
}
