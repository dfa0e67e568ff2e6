// Stand-in for the OneSignal push service: the app's calls, and a host side that delivers a
// notification to the handler given at Init (while the app is active, only when enabled for that).
using System;
using System.Collections.Generic;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	static NotificationReceived _handler;
	static bool _inAppAlerts = true, _whenActive;

	// Host side: the app id the service was started with, or null.
	public static string appId { get; private set; }

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
	{
		OneSignal.appId = appId;
		_handler = inNotificationDelegate;
		Console.WriteLine("[push] started for app " + appId + " (project " + googleProjectNumber + ")");
	}

	public static void EnableInAppAlertNotification(bool enable) { _inAppAlerts = enable; }

	public static void EnableNotificationsWhenActive(bool enable) { _whenActive = enable; }

	public static void Deliver(string message, Dictionary<string, object> additionalData = null)
	{
		var isActive = !UnityEngine.Player.paused;
		if (_handler == null || (isActive && !_whenActive)) return;
		if (isActive && _inAppAlerts) Console.WriteLine("[push] alert: " + message);
		_handler(message, additionalData ?? new Dictionary<string, object>(), isActive);
	}

	internal static void Reset()
	{
		_handler = null;
		_inAppAlerts = true;
		_whenActive = false;
		appId = null;
	}
}
