/*
 * Loads typed assets from Resources and reports the platform. CreateFromResources joins subPath
 * and assetName directly, so subPath must end with its own slash, as in "UI/" + "Click". The ext
 * argument is used only in the error message. A missing asset, or one of another type, throws
 * FileNotFoundException.
 */
using System.IO;
using UnityEngine;
//======================================================================================================================
public static class MgUnityHelper
{
	//==================================================================================================================
	/// <summary>
	/// Loads subPath + assetName through Resources; throws, naming the asset, when there is none.
	/// </summary>
	public static T CreateFromResources<T>(string subPath, string assetName, string ext) where T : Object
	{
		var asset = Resources.Load<T>(subPath + assetName);
		if(asset == null)
			throw new FileNotFoundException("No asset Resources/" + subPath + assetName + ext);

		return asset;
	}
	//==================================================================================================================
	public static RuntimePlatform GetRuntimePlatform()
	{
		return Application.platform;
	}
	//==================================================================================================================
}
