/*
 * Deactivates its GameObject time seconds after each enable; deactivating earlier stops the
 * pending coroutine.
 */
using UnityEngine;
using System.Collections;

namespace TDBattle
{
    public class AutoHidden : MonoBehaviour
    {
        public float time = 2f;

        private void OnEnable()
        {
            StartCoroutine(Hidden());
        }

        private IEnumerator Hidden()
        {
            yield return new WaitForSeconds(this.time);

            this.gameObject.SetActive(false);
        }
    }
}
