/*
 * Checks the back key and the exit button on a built scene: the exit view's placement and single
 * opening, the order in which Escape closes open views, leaving the AR camera, the parental gate
 * and the home button, and when the back key finally asks AndroidDevice to exit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ExitAndBackKeyTests : SceneTest
{
	[Fact]
	public void TheExitButtonOpensItsViewAheadOfTheCameraOnce()
	{
		var shown = new List<MageAppUIViewMode>();
		Messenger.AddListener<MageAppUIViewMode, bool>(AppState.EventTypes.showUIView, (mode, show) => shown.Add(mode));
		Load();
		Tap("button_exit");
		Tap("button_exit");

		// Positions are compared as ToString text with one decimal per axis, so float noise below
		// 0.05 does not fail the check.
		Assert.Equal(new Vector3(0, 1, 10).ToString(), GameObject.Find("exitUIView(Clone)").transform.position.ToString());
		Assert.Equal(MageAppUIViewMode.ExitView, AppState.instance.UIViewMode);
		Assert.Equal(new[] { MageAppUIViewMode.ExitView }, shown);
	}

	[Fact]
	public void TheBackKeyClosesTheExitViewAndClearsOnlyItsMode()
	{
		Load();
		Tap("button_exit");
		// UIViewMode is a set of flags: the back key must clear ExitView alone and leave InAppView
		// set.
		AppState.instance.UIViewMode |= MageAppUIViewMode.InAppView;
		Escape();

		Assert.Null(GameObject.Find("exitUIView(Clone)"));
		Assert.Equal(MageAppUIViewMode.InAppView, AppState.instance.UIViewMode);
		Assert.False(AndroidDevice.exitRequested);
	}

	[Fact]
	public void TheBackKeyExitsTheAppOnlyWhenNothingElseIsOpen()
	{
		MiniPackSelect.selectedPack = null;
		Load();
		// Load picks the bird pack when none is selected; after LockBookAudio, Escape does not
		// exit, and three seconds later it does.
		Assert.Equal("bird", MiniPackSelect.selectedPack);
		Find("Yingdao").SendMessage("LockBookAudio");
		Escape();
		Assert.False(AndroidDevice.exitRequested);

		Player.Run(3);
		Escape();
		Assert.True(AndroidDevice.exitRequested);
	}

	[Fact]
	public void TheBackKeyClosesTheAboutViewThenTheInfoViews()
	{
		Load();
		// The views are opened together, and each Escape closes one of them in the listed order.
		foreach (var view in new[] { "AboutMelrovik(Clone)", "infoUIViewLite(Clone)", "infoUIView(Clone)" })
			Find(view).SetActive(true);

		Escape();
		Assert.Null(GameObject.Find("AboutMelrovik(Clone)"));
		Assert.NotNull(GameObject.Find("infoUIViewLite(Clone)"));
		Escape();
		Assert.Null(GameObject.Find("infoUIViewLite(Clone)"));
		Assert.NotNull(GameObject.Find("infoUIView(Clone)"));
		Escape();
		Assert.Null(GameObject.Find("infoUIView(Clone)"));
		Assert.False(AndroidDevice.exitRequested);
	}

	[Fact]
	public void TheBackKeyLeavesTheArCamera()
	{
		Load();
		Find("GUI").SendMessage("ChooseAR");
		Assert.True(Find("ARCamera").activeSelf);

		Escape();

		Assert.False(Melrovik_ChooseAR.Is_ARCamera);
		Assert.False(Find("ARCamera").activeSelf);
		Assert.Same(Find("MainCamera").GetComponent<Camera>(), Camera.main);
		Assert.False(AndroidDevice.exitRequested);
	}

	[Fact]
	public void TheBackKeyLeavesTheGateOpenAndClicksForOtherViews()
	{
		Load();
		Tap("link_colors");
		Escape();
		Assert.NotNull(GameObject.Find("parentalGateUIView_L(Clone)"));
		Assert.Null(GameObject.Find("MgAudioHelper"));

		AppState.instance.UIViewMode = MageAppUIViewMode.InAppView;
		// ReleaseKey runs a single frame, which is enough here for the click sound to be playing.
		Player.ReleaseKey(KeyCode.Escape);
		Assert.True(GameObject.Find("MgAudioHelper").GetComponent<AudioSource>().isPlaying);
		Assert.False(AndroidDevice.exitRequested);
	}

	[Fact]
	public void TheBackKeyGoesHomeWhileTheHomeButtonShows()
	{
		Load();
		Find("01_button:home").SetActive(true);
		Escape();
		Assert.False(AndroidDevice.exitRequested);

		var home = 0;
		Messenger.AddListener("Esc_Button_Home", () => home++);
		Escape();
		Assert.Equal(1, home);
		Assert.False(AndroidDevice.exitRequested);
	}
}
