// Stand-in for Unity's scene loading (UnityEngine.SceneManagement, AsyncOperation). Scenes are
// built by the builders the host registers (Engine.RegisterScene); loads happen at the end of the frame, in
// order, and a load held by allowSceneActivation = false holds the loads queued behind it.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode, null);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.QueueLoad(sceneName, mode, op);
            return op;
        }
    }
}
