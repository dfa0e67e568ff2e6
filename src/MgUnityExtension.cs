/*
 * Two engine helpers. AddTime prefixes a text with the seconds since start, in two decimals and
 * the invariant culture, so a time of 3.14159 gives "3.14: text". FindChild looks a child up
 * through Transform.Find and returns its GameObject, or null when nothing matches.
 */
using System.Globalization;
using UnityEngine;
//======================================================================================================================
public static class MgUnityExtension
{
	//==================================================================================================================
	public static string AddTime(string text)
	{
		return Time.time.ToString("F2", CultureInfo.InvariantCulture) + ": " + text;
	}
	//==================================================================================================================
	/// <summary>
	/// The direct child of that name, or null.
	/// </summary>
	public static GameObject FindChild(this GameObject gameObject, string name)
	{
		var child = gameObject.transform.Find(name);
		return child == null ? null : child.gameObject;
	}
	//==================================================================================================================
}
