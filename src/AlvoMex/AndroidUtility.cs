/*
 * Wraps Unity's Android bridge: Current reads UnityPlayer.currentActivity, and the other two
 * methods call Java methods on that activity. Current returns null on other platforms, so both
 * only work when running on Android.
 */
using UnityEngine;

namespace AlvoMex
{
	public class AndroidUtility
	{
		//获取AndroidMainActivity对象 (只有在android以外的平台调用这个函数返回null)
		public static AndroidJavaObject Current(){
			if (Application.platform == RuntimePlatform.Android){
				AndroidJavaClass activityClass=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				
				AndroidJavaObject activity=activityClass.GetStatic<AndroidJavaObject>("currentActivity");
				
				return activity;
			}
			return null;
		}
		
		public static void RunOnUIThread(AndroidJavaRunnable r)
		{
			AndroidJavaObject activity=AndroidUtility.Current();
			activity.Call("runOnUiThread", r);
		}
		
		public static string getPackageName()
		{
			return AndroidUtility.Current ().Call<string>("getPackageName");
		}
	}
}
