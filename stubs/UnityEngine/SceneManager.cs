// Stand-in for Unity's scene manager (Unity is not on these machines): there are no scene files, so a load destroys
// what DontDestroyOnLoad does not keep and announces the scene through sceneLoaded; the host's part builds its objects.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>The build list: the scene that each build index loads.</summary>
        public static string[] scenesInBuild = new string[0];
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(scenesInBuild[sceneBuildIndex]);

        /// <summary>Awake runs once the whole scene is built, as when Unity loads a scene file.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in GameObject.live.Where(g => !g.transform.root.gameObject.keep).ToArray()) Object.Destroy(g);
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(scenesInBuild, sceneName) };
            GameObject.building = true;
            try { sceneLoaded?.Invoke(active, LoadSceneMode.Single); }
            finally { GameObject.building = false; }
            foreach (GameObject g in GameObject.live.Where(g => g.transform.parent == null).ToArray()) g.Wake();
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
