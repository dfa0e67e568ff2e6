/*
 * Drives the app-link controller on a built scene through the AndroidDevice class: whether a
 * linked app counts as installed, when each domain's local and store objects refresh, which
 * package or store page a link opens, and the parental gate and widget lock in front of the link
 * buttons. Each test adds or clears package names in AndroidDevice.installedPackages and then
 * reads the started activities, the opened URLs and which link objects are active.
 */
using UnityEngine;
using Xunit;

public class AppLinkTests : SceneTest
{
	const string store = "http://www.samplestudio.example/";

	/// <summary>
	/// A package present before Load is seen during Awake; a plain query keeps that answer after
	/// the device is cleared, and only a query passing true rereads the device.
	/// </summary>
	[Fact]
	public void InstallStateIsCheckedOnAwakeAndByAForcedCheck()
	{
		AndroidDevice.installedPackages.Add("com.samplestudio.colors");
		Load();
		var links = AppDomainController.instance;

		Assert.True(links.AppIsInstalled("colors"));
		Assert.True(Find("colors_local").activeSelf);
		Assert.False(Find("colors_store").activeSelf);
		Assert.False(links.AppIsInstalled("music"));
		Assert.False(links.AppIsInstalled("unknown", true));
		AndroidDevice.installedPackages.Clear();
		Assert.True(links.AppIsInstalled("colors"));
		Assert.False(links.AppIsInstalled("colors", true));
	}

	/// <summary>
	/// Load ends at 0.1 s; Run(6.5) is 65 frames to 6.6 s, still before the refresh, and Run(1)
	/// reaches 7.6 s, past it. No refresh comes while paused; after resuming, 2.5 s is too soon and
	/// 3.5 s is past the three-second refresh.
	/// </summary>
	[Fact]
	public void LinksRefreshSevenSecondsAfterStartAndThreeAfterAResume()
	{
		Load();
		AndroidDevice.installedPackages.Add("com.samplestudio.colorslite");
		Player.Run(6.5f);
		Assert.False(Find("colors_local").activeSelf);
		Player.Run(1);
		Assert.True(Find("colors_local").activeSelf);

		AndroidDevice.installedPackages.Clear();
		Player.Pause(true);
		Player.Run(4);
		Assert.True(Find("colors_local").activeSelf);
		Player.Pause(false);
		Player.Run(2.5f);
		Assert.True(Find("colors_local").activeSelf);
		Player.Run(1);
		Assert.False(Find("colors_local").activeSelf);
		Assert.True(Find("colors_store").activeSelf);
	}

	[Fact]
	public void AResumeRefreshesNothingWhenSettingsSaySo()
	{
		AppSettings.instance.refreshAppLinksInResume = false;
		Load();
		Player.Run(8);
		AndroidDevice.installedPackages.Add("com.samplestudio.colors");
		Player.Pause(false);
		Player.Run(4);

		Assert.False(Find("colors_local").activeSelf);
	}

	[Fact]
	public void GoAppLinkPrefersFreemiumThenFullThenLite()
	{
		Load();
		var links = AppDomainController.instance;
		var device = AndroidDevice.installedPackages;

		device.Add("com.samplestudio.puzzlesfull");
		// The puzzlesfull package is not one the puzzles domain starts, so its store page opens
		// instead of an activity.
		Assert.True(links.GoAppLink("puzzles"));
		Assert.Equal(new[] { store }, AndroidDevice.openedUrls);
		device.Add("com.samplestudio.puzzles");
		device.Add("com.samplestudio.colorslite");
		Assert.True(links.GoAppLink("puzzles"));
		Assert.True(links.GoAppLink("colors"));
		device.Add("com.samplestudio.colors");
		Assert.True(links.GoAppLink("colors"));
		Assert.Equal(new[] { "com.samplestudio.puzzles", "com.samplestudio.colorslite", "com.samplestudio.colors" }, AndroidDevice.startedActivities);
		Assert.True(links.AppIsInstalled("colors"));

		device.Clear();
		Assert.True(links.GoAppLink("colors"));
		Assert.True(links.GoAppLink("music"));
		// Three URLs: the first store fallback, then colors and music with nothing installed; an
		// empty or unknown name returns false and opens nothing.
		Assert.Equal(3, AndroidDevice.openedUrls.Count);
		Assert.False(links.AppIsInstalled("colors"));
		Assert.False(links.GoAppLink(""));
		Assert.False(links.GoAppLink("unknown"));
		Assert.Equal(3, AndroidDevice.openedUrls.Count);
	}

	[Fact]
	public void TheLinkButtonOpensTheStoreOnlyPastTheParentalGate()
	{
		Load();
		Tap("link_colors");
		Player.Step();
		Assert.Equal(MageAppUIViewMode.ParentalGateView, AppState.instance.UIViewMode);
		// 19 is always wrong, since the gate asks for the sum of two single digits and so tops out
		// at 18; the Step after lets the frame's queued destroys run before the gate is looked
		// for.
		GameObject.Find("parentalGateUIView_L(Clone)").SendMessage("Answer", 19);
		Player.Step();
		Assert.Null(GameObject.Find("parentalGateUIView_L(Clone)"));
		Assert.Equal(MageAppUIViewMode.None, AppState.instance.UIViewMode);
		Assert.Empty(AndroidDevice.openedUrls);

		Tap("link_colors");
		GameObject.Find("parentalGateUIView_L(Clone)").SendMessage("Answer", GateAnswer());
		Assert.Equal(new[] { store }, AndroidDevice.openedUrls);
		Assert.Equal(MageAppUIViewMode.None, AppState.instance.UIViewMode);

		// Once the app is installed, the tap starts it directly with no gate.
		AndroidDevice.installedPackages.Add("com.samplestudio.colors");
		Tap("link_colors");
		Assert.Equal(new[] { "com.samplestudio.colors" }, AndroidDevice.startedActivities);
		Assert.True(Find("colors_local").activeSelf);
		Assert.Equal(MageAppUIViewMode.None, AppState.instance.UIViewMode);
	}

	[Fact]
	public void OnlyTheFullEditionAsksForTheGate()
	{
		AppSettings.instance.appInfo.activeAppType = MageAppType.Lite;
		Load();
		Tap("link_music");

		Assert.Single(AndroidDevice.openedUrls);
		Assert.Equal(MageAppUIViewMode.None, AppState.instance.UIViewMode);
	}

	[Fact]
	public void LockedWidgetsDropTheTapUnlessTheButtonIgnoresTheLock()
	{
		Load();
		AppState.instance.lockWidgets = true;
		Tap("link_music");
		Assert.Null(GameObject.Find("parentalGateUIView_L(Clone)"));

		Find("link_music").GetComponent<OpenAppLinkButton>().ignoreLockWidget = true;
		Tap("link_music");
		Assert.NotNull(GameObject.Find("parentalGateUIView_L(Clone)"));
	}
}
