/*
 * Keeps named pools of GameObjects and reaches them through static methods that all go through one
 * stored instance, so an EzPool must be constructed before any of them is called. Spawn takes an
 * object from a registered pool and places it, while TrySpawn first loads the prefab through
 * Addressables if no pool of that name exists yet. Despawn hands an object, and any pooled objects
 * under it, back to their pools. Pools are registered by AddPool, which keeps a list of their
 * descriptions and a name-keyed dictionary of the pools.
 */
using System.Collections.Generic;
using DrareRia;
using DrareRia.Audio;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace TDBattle
{
    public class EzPool
    {
        /// <summary>
        /// Set by each constructor call, so the most recently constructed EzPool is the one all
        /// static calls use.
        /// </summary>
        private static EzPool instance;

        List<PoolInfo> poolInfos = new();
        Dictionary<string, Pool> poolDictionary = new(); 

        public EzPool()
        {
            instance = this;
        }
        
        public static void TryPlaySound(string sound,Transform parent)
        {
            // When sound is off nothing is spawned, and the spawned object is never handed back to
            // the caller either way.
            if (!SingletonBehaviour<AudioManager>.Instance.IsSoundOn)
                return;
            TrySpawn(sound, parent);
        }

        public static GameObject TrySpawn(string poolName)
        {
            return TrySpawn(poolName, null, Vector3.zero);
        }

        public static GameObject TrySpawn(string poolName, Transform parent)
        {
            return TrySpawn(poolName, parent, Vector3.zero);
        }
            
        public static GameObject TrySpawn(string poolName, Transform parent, Vector3 position)
        {
            var p = instance;
            
            // A known pool spawns at once; otherwise this call starts a load and returns null, so
            // the caller has to ask again after the load completes.
            if(p.poolDictionary.ContainsKey(poolName))
                return Spawn(poolName, parent, position);
            
            Util.LoadGameObjectAsync(poolName).Completed += handle =>
            {
                if (handle.Status != AsyncOperationStatus.Succeeded)
                {
                    Debug.LogErrorFormat("addressables loadasset:{0} failed : {1}", poolName,
                        handle.OperationException.Message);
                    Addressables.Release(handle);
                    return;
                }
                
                // Several requests can arrive before a load finishes, and each starts its own
                // load. The first to complete creates the pool, and later ones are released.
                if (p.poolDictionary.ContainsKey(poolName))
                {
                    Addressables.Release(handle.Result);
                    return;
                }

                var prefab = handle.Result;
                // The pool is keyed by the prefab's name, so a later TrySpawn finds it only when
                // that name equals the requested poolName.
                AddPool(new PoolInfo(prefab.name, prefab, 0, false));
            };
            
            return null;
        }
        
        public static GameObject Spawn(string poolName) 
        {
            return Spawn(poolName, null, Vector3.zero);
        }
        
        public static GameObject Spawn(string poolName, Transform parent) 
        {
            return Spawn(poolName, parent, Vector3.zero);
        }

        public static GameObject Spawn(string poolName, Transform parent, Vector3 position)
        {
            var spawnedObject = instance.GetObjectFromPool(poolName);

            // Null arrives for an unknown pool name or an exhausted pool; GetObjectFromPool has
            // already logged which.
            if (spawnedObject == null)
                return null;
            
            // The parent is set before the position, and position is in world space, so the
            // default Vector3.zero puts the object at the world origin, not at the parent's
            // origin.
            spawnedObject.transform.parent = parent;
            spawnedObject.transform.position = position;

            return spawnedObject;
        }
        
        public static void Despawn(GameObject go, Transform parent = null)
        {
            if (parent != null)
                go.transform.parent = parent;
            instance.ReturnObjectToPool(go);

            // despawn children
            var poolObjects = go.GetComponentsInChildren<PoolObject>(true);
            foreach (var poolObject in poolObjects)
            {
                if (poolObject.isPooled == false)
                    instance.ReturnObjectToPool(poolObject.gameObject);
            }
        }

        public static void AddPool(PoolInfo poolInfo) 
        {
            instance.AddPoolInfo(poolInfo);
        }
        
        public void AddPoolInfo(PoolInfo poolInfo)
        {
            // Only the empty name is rejected here; a null name would throw on Length.
            if (poolInfo.poolName.Length == 0)
            {
                Debug.LogError("Pool does not have a name!");
                return;
            }
            
            // A linear scan over the registered descriptions, so a duplicate name is logged and
            // the first pool stays.
            for (var i = 0; i < poolInfos.Count; i++)
            {
                if (poolInfos[i].poolName.Equals(poolInfo.poolName))
                {
                    Debug.LogError("duplicated name " + poolInfo.poolName);
                    return;
                }
            }

            poolInfos.Add(poolInfo); 
            var pool = new Pool(poolInfo.poolName, poolInfo.prefab, poolInfo.poolSize, poolInfo.fixedSize);
            poolDictionary[poolInfo.poolName] = pool;
        }

        public GameObject GetObjectFromPool(string poolName)
        {
            GameObject objectFromPool = null;
            // Returns null both for an unknown name, logged as an error, and for a pool with
            // nothing available, logged as a warning.
            if (poolDictionary.ContainsKey(poolName))
            {
                Pool pool = poolDictionary[poolName]; 
                objectFromPool = pool.NextAvailableObject();
                if (objectFromPool == null)
                {
                    Debug.LogWarning("No object available in pool. Consider setting fixedSize to false.: " + poolName);
                }                                
            }
            else
            {
                Debug.LogError("Invalid pool name specified: " + poolName);
            }
            return objectFromPool;
        }


        public void ReturnObjectToPool(GameObject go)
        {
            PoolObject po = go.GetComponent<PoolObject>(); 
            // Objects without a PoolObject, or with a pool name that is not registered, are only
            // logged and left as they are.
            if (po == null)
            {
                Debug.LogWarning("Specified object is not a pooled instance: " + go.name);
            }
            else
            {
                if (poolDictionary.ContainsKey(po.poolName))
                {
                    Pool pool = poolDictionary[po.poolName];
                    pool.ReturnObjectToPool(po);
                }
                else
                {
                    Debug.LogWarning("No pool available with name: " + po.poolName);
                }
            }
        }
    }
}
