// Stands in for the device's Java class com.velnelor.mj.unity.UnityGameBusiness: installed apps,
// which the program's AndroidGameService asks. An app is installed when the user confirmed a
// downloaded game's install and left the headset, or by a test (Device.InstallPackage); the
// device keeps its apps in its storage.
namespace Android
{
    /// <summary>
    /// Static methods named as the Java side names them.
    /// </summary>
    public static class UnityGameBusiness
    {
        public static bool apkHasInstalled(string packageName)
        {
            return !string.IsNullOrEmpty(packageName) && Device.Packages.Contains(packageName);
        }

        /// <summary>
        /// Starts an installed app (kept as a message); an app that is not installed does not
        /// start.
        /// </summary>
        public static void startPlayApk(string packageName)
        {
            if (apkHasInstalled(packageName))
            {
                Device.Note("startPlayApk " + packageName);
            }
            else
            {
                Device.Note("startPlayApk " + packageName + ": not installed");
            }
        }
    }
}
