// Stand-in for UnityEngine.SceneManagement (Unity engine). Scenes are not written: loading one
// makes it the active scene and destroys the objects of the previous one, except those kept with
// DontDestroyOnLoad.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get { return name != null; } }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Boot" };

        public static event UnityEngine.Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        /// <summary>
        /// The load finishes within this call, destroying old roots and raising sceneLoaded at
        /// once, while Unity's LoadScene completes on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject go in GameObject.all.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
                    Object.Destroy(go);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            EngineLoop.Post(() => { LoadScene(sceneName); op.isDone = true; });
            return op;
        }

        internal static void Reset()
        {
            active = new Scene { name = "Boot" };
            sceneLoaded = null;
        }
    }
}
