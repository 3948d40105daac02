// Stand-in for Unity's UnityEngine.SceneManagement: loads a scene by name from what the host
// registered (Engine.RegisterScene), in the next frame, and unloads it by destroying its objects.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Engine.LoadScene(sceneName, mode == LoadSceneMode.Additive);

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Engine.UnloadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
