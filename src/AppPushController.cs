/*
 * Starts the OneSignal push service from AppSettings.PNS and relays each received notification as
 * an AppState.EventTypes.pnsNotification broadcast, but only when a listener is registered.
 * HandleNotification is static because it is handed to OneSignal.Init, so it reaches the singleton
 * through _instance and drops messages when no instance exists.
 */
using System.Collections.Generic;
//======================================================================================================================
public class AppPushController : GlobalSingletonBehaviour<AppPushController>
{
	//==================================================================================================================
	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		if(_instance != null)
			_instance.DoNotification(message, additionalData, isActive);
	}
	//==================================================================================================================
	protected void DoNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		if(Messenger.eventTable.ContainsKey(AppState.EventTypes.pnsNotification))
			Messenger.Broadcast<string, Dictionary<string, object>, bool>(AppState.EventTypes.pnsNotification, message, additionalData, isActive);
	}
	//==================================================================================================================
	private void Shutdown()
	{
		AppPushController.Release(false);
	}
	//==================================================================================================================
	private void Start()
	{
		var settings = AppSettings.instance.PNS;
		if(settings.enabled && !string.IsNullOrEmpty(settings.appId))
		{
			OneSignal.Init(settings.appId, settings.googleProjectNumber, HandleNotification);
			// Turns off OneSignal's in-app alert while keeping notifications enabled during active
			// use.
			OneSignal.EnableInAppAlertNotification(false);
			OneSignal.EnableNotificationsWhenActive(true);
		}
		else
		{
			// With push disabled or no appId set, Unity's Invoke calls Shutdown 7 seconds later.
			Invoke("Shutdown", 7f);
		}
	}
	//==================================================================================================================
}
