// Stand-in for UnityEngine.SceneManagement.Scene and SceneManager (Unity engine): scenes are plain names.
namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name { get; internal set; } }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static Scene GetActiveScene() => active;

        // There are no scene files: loading logs and makes the name the active scene's.
        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene: " + sceneName);
            active = new Scene { name = sceneName };
        }
    }
}
