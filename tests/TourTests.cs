/*
 * Loads the scene, drives the guide object with SendMessage calls and advances play with
 * Player.Step and Player.Run, then checks the helper's animator triggers, the static Yingdao.i
 * counter, positions, visibility and the guide's audio.
 */
using UnityEngine;
using Xunit;

public class TourTests : SceneTest
{
	[Fact]
	public void TheTourDrivesTheHelperStepByStep()
	{
		Load();
		var guide = Find("Yingdao");
		var yoyo = Find("yoyo");
		// The list is read again at each assertion, so it builds up every trigger fired over the
		// whole test.
		var triggers = yoyo.GetComponent<Animator>().triggers;

		guide.SendMessage("LockBookAudio");
		Player.Step();
		guide.SendMessage("ChangeAudioClip", 1);
		Player.Step();
		guide.SendMessage("ChangeAudioClip", 2);
		Player.Run(3.1f);
		Assert.Equal(new[] { "1", "2", "3" }, triggers);
		Assert.Equal(4, Yingdao.i);
		Assert.Equal(295f, yoyo.transform.localPosition.x);
		Player.Run(2);
		Assert.False(yoyo.activeSelf);
		Assert.Equal(-295f, yoyo.transform.localPosition.x);

		// Activating this object resumes the tour: afterwards the helper shows again, triggers 4
		// to 6 fire and Yingdao.i reaches 9.
		Find("AnimDrawGUI_New").SetActive(true);
		Player.Run(10);
		Assert.True(yoyo.activeSelf);
		Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, triggers);
		Assert.Equal(9, Yingdao.i);
		Player.Run(5);
		Assert.Equal(new Vector3(-12700, -800, 1568).ToString(), yoyo.transform.position.ToString());

		// Setting the counter directly to 10 skips ahead; one Step then moves it to 11 and loads
		// the yingdao_6 clip.
		Yingdao.i = 10;
		Player.Step();
		Assert.Equal(new Vector3(-295, -800, 1568).ToString(), yoyo.transform.localPosition.ToString());
		Assert.Equal("yingdao_6", guide.GetComponent<AudioSource>().clip.name);
		Assert.Equal(11, Yingdao.i);
		Player.Run(8);
		Assert.Contains("7", triggers);
		Assert.Null(guide.GetComponent<AudioSource>().clip);
	}

	[Fact]
	public void EachClipPlaysOncePerDeviceAndTheHelperHidesAtHome()
	{
		Load();
		var audio = Find("Yingdao").GetComponent<AudioSource>();
		Find("Yingdao").SendMessage("ChangeAudioClip", 4);
		Assert.True(audio.isPlaying);
		Player.Run(3.1f);
		// Clip 4 has already played once, so asking for it again leaves the source silent.
		Find("Yingdao").SendMessage("ChangeAudioClip", 4);
		Assert.False(audio.isPlaying);

		Assert.True(Find("hutui").activeSelf);
		Find("01_button:home").SetActive(true);
		Player.Step();
		Assert.False(Find("hutui").activeSelf);
	}
}
