/*
 * Lends out clones of one prefab: the constructor makes poolSize clones and parks each inactive,
 * NextAvailableObject activates the last parked one or, in a pool that is not fixed, a new clone,
 * and ReturnObjectToPool deactivates a clone and parks it. Each clone's isPooled flag records
 * which side it is on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TDBattle
{
    /// <summary>
    /// Clones of one prefab, each marked with a PoolObject. A pool that is not fixed grows when
    /// every clone is out.
    /// </summary>
    public class Pool
    {
        string poolName;
        GameObject prefab;
        bool fixedSize;
        List<PoolObject> pooled = new List<PoolObject>();

        public Pool(string poolName, GameObject prefab, int poolSize, bool fixedSize)
        {
            this.poolName = poolName;
            this.prefab = prefab;
            this.fixedSize = fixedSize;
            for (int i = 0; i < poolSize; i++)
            {
                ReturnObjectToPool(NewObject());
            }
        }

        PoolObject NewObject()
        {
            var go = Object.Instantiate(prefab);
            go.name = poolName;
            var po = Util.AddMissingComponent<PoolObject>(go);
            po.poolName = poolName;
            return po;
        }

        /// <summary>
        /// Returns null only when a fixed pool has no parked clone; popping from the end hands out
        /// the most recently returned clone first.
        /// </summary>
        public GameObject NextAvailableObject()
        {
            // Clones destroyed with a parent they were left under are dropped.
            pooled.RemoveAll(po => po == null);
            PoolObject next;
            if (pooled.Count > 0)
            {
                next = pooled[pooled.Count - 1];
                pooled.RemoveAt(pooled.Count - 1);
            }
            else if (fixedSize)
            {
                return null;
            }
            else
            {
                next = NewObject();
            }
            next.isPooled = false;
            next.gameObject.SetActive(true);
            return next.gameObject;
        }

        public void ReturnObjectToPool(PoolObject po)
        {
            // A clone already parked is not added twice, so one clone cannot later be handed to
            // two callers.
            if (po.isPooled && pooled.Contains(po))
            {
                return;
            }
            po.isPooled = true;
            po.gameObject.SetActive(false);
            pooled.Add(po);
        }
    }
}
