// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). No scene files exist: at the
// end of the frame that asked, the old scene's objects are gone and the host builds the new one.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "", pending;
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
