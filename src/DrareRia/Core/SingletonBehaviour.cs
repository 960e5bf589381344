using UnityEngine;

namespace DrareRia
{
    /// <summary>
    /// A behaviour with one instance: the first to wake, or one made on the first use of Instance.
    /// </summary>
    public class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }

        protected void Awake()
        {
            if (instance == null)
            {
                instance = (T)this;
            }
        }
    }
}
