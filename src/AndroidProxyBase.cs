using UnityEngine;

/// <summary>
/// Unity与Android通信的代理基类
/// </summary>
public class AndroidProxyBase : AndroidJavaProxy
{
	/// <summary>
	/// 传入Android Interface类名
	/// </summary>
	/// <param name="value"></param>
	public AndroidProxyBase (string value) : base(value)
	{
        // This runs in every proxy constructor, before the proxy can be handed to Android.
        Loom.Initialize();
	}
}
