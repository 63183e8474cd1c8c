// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): there are no scene files; loading a scene
// destroys, at the end of the frame, every root object not kept by DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// sceneName is ignored; Unity loads the named scene.
        /// </summary>
        public static void LoadScene(string sceneName) => World.LoadScene();
    }
}
