/*
 * Returns its GameObject to EzPool a set time after each enable, so a pooled object that is reused
 * starts a new timer. When the timer ends, it looks up the PoolObject component once and despawns
 * only if that component exists and is not already marked pooled; otherwise it logs and stops.
 */
using UnityEngine;
using System.Collections;

namespace TDBattle
{
    public class AutoDespawn : MonoBehaviour
    {
        /// <summary>
        /// Delay in seconds; WaitForSeconds uses scaled game time.
        /// </summary>
        public float time = 2f;

        private PoolObject poolObject;

        private RectTransform rect;

        private void OnEnable()
        {
            StartCoroutine(Despawn());
        }

        private IEnumerator Despawn()
        {
            yield return new WaitForSeconds(this.time);

            DespawnSelf();
        }

        void DespawnSelf()
        {
            if (poolObject == null)
            {
                poolObject = this.GetComponent<PoolObject>();
            }

            if (poolObject == null)
            {
                Debug.LogError("poolobj is null" + gameObject.name);
                return;
            }

            if (poolObject.isPooled)
            {
                Debug.LogWarning("pooled");
                return;
            }

            EzPool.Despawn(gameObject);
        }
    }
}
