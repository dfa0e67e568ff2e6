using UnityEngine;
//======================================================================================================================
public static class MgCommonUtils
{
	//==================================================================================================================
	/// <summary>
	/// The uri that starts the app on this device: on Android the package id itself.
	/// </summary>
	public static string GetAppLocalUri(string appId)
	{
		return appId;
	}
	//==================================================================================================================
	/// <summary>
	/// Opens the app's page in the store.
	/// </summary>
	public static void GetAppInStore(string appId)
	{
		Application.OpenURL(AppSettings.instance.appInfo.GetUriInStore(appId));
	}
	//==================================================================================================================
}
