// Engine stand-in: Unity's SceneManager: the scene is loaded at the end of the current frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.QueueScene(sceneName); }
    }
}
