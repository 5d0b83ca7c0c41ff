// Stand-in for the Unity engine's scene manager: a load happens at the end of the frame; it
// destroys every object not kept with DontDestroyOnLoad, then raises sceneLoaded so that the host
// fills the new scene.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; private set; }
        internal Scene(string name) { this.name = name; }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded(Scene scene) { if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single); }
        internal static void ClearHandlers() { sceneLoaded = null; }

        public static Scene GetActiveScene() { return new Scene(Engine.activeScene); }
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(Engine.buildScenes[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { LoadScene(sceneBuildIndex); return new AsyncOperation(); }
    }
}
