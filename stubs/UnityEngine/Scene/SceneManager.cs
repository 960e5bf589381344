// Stand-in for Unity's scene loading: scenes are not files; loading one destroys what was not kept
// with DontDestroyOnLoad, and the host builds the scene's objects.

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            foreach (var go in PlayerLoop.objects.ToArray())
            {
                if (go.transform.parent == null && !go.keptOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            PlayerLoop.DestroyPending();
            active = new Scene { name = sceneName };
        }
    }
}
