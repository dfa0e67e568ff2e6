// Stand-in for the engine's Application, RuntimePlatform and Android bridge (AndroidJavaClass,
// AndroidJavaObject) on an Android device, with the device's host side (AndroidDevice): the
// installed packages, and what the app asked of it (URLs, activities, exit), kept and printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		/// <summary>
		/// Always Android in this stub, unlike Unity, which reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url)
		{
			// Only records and prints the URL here, while Unity hands it to the system to open.
			AndroidDevice.openedUrls.Add(url);
			Console.WriteLine("[device] open URL " + url);
		}
	}

	public static class AndroidDevice
	{
		public static readonly HashSet<string> installedPackages = new HashSet<string>();
		public static readonly List<string> openedUrls = new List<string>();
		public static readonly List<string> startedActivities = new List<string>();

		public static bool exitRequested { get; internal set; }

		internal static void Reset()
		{
			installedPackages.Clear();
			openedUrls.Clear();
			startedActivities.Clear();
			exitRequested = false;
		}
	}

	public class AndroidJavaObject
	{
		readonly string _className;
		readonly string _package;

		internal AndroidJavaObject(string className, string package = null)
		{
			_className = className;
			_package = package;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<AndroidJavaObject>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			switch (_className + "." + methodName)
			{
				case "com.unity3d.player.UnityPlayerActivity.exitGame":
					AndroidDevice.exitRequested = true;
					Console.WriteLine("[device] exit game");
					return default(T);
				case "com.unity3d.player.UnityPlayerActivity.getPackageManager":
					return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
				case "android.content.pm.PackageManager.getLaunchIntentForPackage":
					var id = (string)args[0];
					return AndroidDevice.installedPackages.Contains(id) ? (T)(object)new AndroidJavaObject("android.content.Intent", id) : default(T);
				case "com.unity3d.player.UnityPlayerActivity.startActivity":
					var intent = ((AndroidJavaObject)args[0])._package;
					AndroidDevice.startedActivities.Add(intent);
					Console.WriteLine("[device] start activity " + intent);
					return default(T);
			}
			throw new InvalidOperationException("No method " + methodName + " on " + _className);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName != "currentActivity") throw new InvalidOperationException("No field " + fieldName);
			return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
		}
	}
}
