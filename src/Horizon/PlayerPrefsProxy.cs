using UnityEngine;

namespace Horizon
{
    /// <summary>
    /// PlayerPrefs with booleans stored as 0 or 1; every write is saved at once.
    /// </summary>
    public static class PlayerPrefsProxy
    {
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
}
