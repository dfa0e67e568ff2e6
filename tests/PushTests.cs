/*
 * Checks how the app starts the OneSignal class and relays its notifications on the Messenger
 * event, and that the push controller removes itself when push is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PushTests : SceneTest
{
	[Fact]
	public void NotificationsAreBroadcastOnceThePushServiceStarted()
	{
		var received = new List<string>();
		Messenger.AddListener<string, Dictionary<string, object>, bool>(AppState.EventTypes.pnsNotification,
			(message, data, isActive) => received.Add(message + " " + data["page"] + " " + isActive));
		Load();

		OneSignal.Deliver("hello", new Dictionary<string, object> { { "page", 3 } });
		Player.Pause(true);
		OneSignal.Deliver("later", new Dictionary<string, object> { { "page", 4 } });

		Assert.Equal("0c8e5a3a-51f4-4f41-9e2a-7d1b6c2f9a10", OneSignal.appId);
		Assert.Equal(new[] { "hello 3 True", "later 4 False" }, received);
		// The first delivery reached the handler while the player was active, so the app enabled
		// notifications when active; no alert line is logged, so it turned in-app alerts off.
		Assert.DoesNotContain("[push] alert", log.ToString());
	}

	[Fact]
	public void TheControllerReleasesItselfWhenPushIsDisabled()
	{
		AppSettings.instance.PNS.enabled = false;
		Load();
		Player.Run(6.5f);
		Assert.NotNull(Find("AppPushController").GetComponent<AppPushController>());
		Player.Run(1);

		Assert.Null(Find("AppPushController").GetComponent<AppPushController>());
		Assert.Null(OneSignal.appId);
	}
}
