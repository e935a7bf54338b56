using UnityEngine;

/// <summary>
/// Base of the plugin bridges. Every Java plugin is built around the current activity of the
/// Unity player, and callbacks come back by GameObject name and method name.
/// </summary>
public abstract class DRATADEXCommonPluginInterface
{
	/// <summary>
	/// Creates the Java plugin of that class with the current activity. Works only where
	/// UnityPlayer.currentActivity exists.
	/// </summary>
	protected static AndroidJavaObject CreatePlugin(string strJavaClassName)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

		return new AndroidJavaObject(strJavaClassName, activity);
	}
}
