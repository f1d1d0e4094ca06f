// Stand-in for UnityEngine.SceneManagement: scenes load from the host's build list at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool IsValid() { return buildIndex >= 0; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { buildIndex = -1, name = "" };
        static int? pending;

        internal static void Reset() { active = new Scene { buildIndex = -1, name = "" }; pending = null; }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex)
        {
            // As in Unity, a scene missing from the build list is an error in the log, not an exception.
            if (Host.Scenes.ContainsKey(sceneBuildIndex)) pending = sceneBuildIndex;
            else Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
        }

        public static void LoadScene(string sceneName)
        {
            foreach (var s in Host.Scenes)
                if (s.Value.Name == sceneName) { pending = s.Key; return; }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded");
        }

        // At the end of the frame: the old scene's objects go and the new scene is built.
        internal static void Apply()
        {
            if (pending == null) return;
            int index = pending.Value;
            pending = null;
            Engine.Unload();
            active = new Scene { buildIndex = index, name = Host.Scenes[index].Name };
            Host.Scenes[index].Build?.Invoke();
        }
    }
}
