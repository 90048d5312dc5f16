// Stands in for the device's Java class com.velnelor.mj.unity.UnityGameBusiness: installed apps,
// which the program's AndroidGameService asks. Nothing is installed unless a test installs it
// (Device.InstallPackage).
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
