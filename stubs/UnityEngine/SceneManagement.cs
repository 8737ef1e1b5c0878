// Stand-in for Unity's scene manager: a load takes effect at the end of the frame, through the
// start's scene builder (World.SceneBuilder).
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { World.RequestLoad(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { World.RequestLoad(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = World.ActiveScene }; }
    }
}
