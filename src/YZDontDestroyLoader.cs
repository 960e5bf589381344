/*
 * Instantiates each assigned prefab once per app run and keeps the copies across scene loads.
 */
using UnityEngine;

public class YZDontDestroyLoader : MonoBehaviour
{
    public GameObject[] prefabs;
    /// <summary>
    /// Static, so a loader in a reloaded scene sees true and creates no duplicates.
    /// </summary>
    static bool isLoaded = false;

    void Awake()
    {
        // 标记为只会运行一次
        if (isLoaded)
        {
            return;
        }
        isLoaded = true;

        if (prefabs == null)
        {
            return;
        }

        foreach(GameObject prefab in prefabs)
        {
            if (prefab != null)
            {
                GameObject go = Instantiate(prefab);
                // Drops the "(Clone)" suffix Instantiate adds, so the copy keeps the prefab's
                // name.
                go.name = prefab.name;
                DontDestroyOnLoad(go);
            }   
        }
    }
}
