/*
 * Checks for and starts other Android apps through the Java bridge. Both public calls get the
 * current activity from UnityPlayer and ask its package manager for the launch intent of the given
 * package id. A null intent counts as "not installed", and OpenApp then does nothing. Otherwise
 * OpenApp starts that intent from the current activity.
 */
using UnityEngine;
//======================================================================================================================
/// <summary>
/// Other apps on the device, through the current activity's package manager.
/// </summary>
public static class SysUtilsProxy
{
	//==================================================================================================================
	public static bool AppIsInstalled(string uri)
	{
		return GetLaunchIntent(uri) != null;
	}
	//==================================================================================================================
	public static void OpenApp(string uri, bool newTask)
	{
		var intent = GetLaunchIntent(uri);
		if(intent != null)
			GetActivity().Call("startActivity", intent);
	}
	//==================================================================================================================
	static AndroidJavaObject GetActivity()
	{
		return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}
	//==================================================================================================================
	static AndroidJavaObject GetLaunchIntent(string uri)
	{
		var packageManager = GetActivity().Call<AndroidJavaObject>("getPackageManager");
		// Android gives null for a package that has no launch activity, so such an app counts as
		// not installed.
		return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", uri);
	}
	//==================================================================================================================
}
