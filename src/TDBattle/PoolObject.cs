/*
 * Pooling data. PoolObject tags a spawned GameObject with its pool name and whether it is
 * currently pooled. PoolInfo is serializable and describes a pool's name, prefab, size, and
 * whether that size is fixed.
 */
using System;
using UnityEngine;

namespace TDBattle
{
    public class PoolObject : MonoBehaviour
    {
        public string poolName;
        public bool isPooled;
    }
    [Serializable]
    public class PoolInfo
    {
        public string poolName;
        public GameObject prefab;
        public int poolSize;
        public bool fixedSize;

        public PoolInfo()
        {
        }

        public PoolInfo(string poolName, GameObject prefab, int poolSize, bool fixedSize)
        {
            this.poolName = poolName;
            this.prefab = prefab;
            this.poolSize = poolSize;
            this.fixedSize = fixedSize;
        }
    }
}
