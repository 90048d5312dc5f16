/*
 * Keeps a first-run flag in PlayerPrefs and asks a Java helper to check native libraries.
 * isFirstRun stays true until saveFirstRun writes 0 under the same key, and Init_SDK_ENV passes
 * the current activity and null to the static checkLibs method.
 */
using AlvoMex;
using UnityEngine;

public class BFLibChecker
{
	private static string FIRST_RUN = "isFirstRun" + 1000;

    private static string[] solist = { "libbfcore.so", "libstxsub.so", "libp2p.so", "libdownloader.so",
                                     "libcrypto.so", "libffwraper.so", "libstxexp.so", "libbhdserver.so", 
                                      "libffomx.so", "libmediainfo.so", "libssl.so" };
    
	public static bool isFirstRun()
	{
        return PlayerPrefs.GetInt(FIRST_RUN, 1) == 1 ? true : false;
	}

	public static void saveFirstRun()
	{
        PlayerPrefs.SetInt(FIRST_RUN, 0);
	}

	public static void Init_SDK_ENV()
	{
        UnityEngine.Debug.LogWarning("Init_SDK_ENV");
        AndroidJavaClass clazz = new AndroidJavaClass("com.storm.smart.play.utils.PlayCheckUtil");
		clazz.CallStatic("checkLibs", AndroidUtility.Current(), null);
	}
}
