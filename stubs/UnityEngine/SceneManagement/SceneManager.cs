// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loading. There is one scene; loading one only tells the scripts it was loaded.
    /// </summary>
    public class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LevelWasLoaded(0);
        }
    }
}
