using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// A component the scene holds once. Instance finds it, or makes an object named after T that
    /// holds it and is kept across scenes.
    /// </summary>
    public class MagicTtSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                }
                if (_instance == null)
                {
                    GameObject holder = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(holder);
                    _instance = holder.AddComponent<T>();
                }
                return _instance;
            }
        }
    }
}
