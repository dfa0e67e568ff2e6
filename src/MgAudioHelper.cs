/*
 * Plays the UI click through the singleton's AudioSource. On first use the instance getter creates
 * the object, and adding the component wakes it, so DoAwake has added the AudioSource before Click
 * looks it up. Click loads the clip from Resources by the path in AppSettings on every call, then
 * plays it once at the given volume without changing the source's own clip.
 */
using UnityEngine;
//======================================================================================================================
public class MgAudioHelper : GlobalSingletonBehaviour<MgAudioHelper>
{
	//==================================================================================================================
	/// <summary>
	/// Plays the click sound once at that volume.
	/// </summary>
	public static void Click(float volume)
	{
		var clip = Resources.Load<AudioClip>(AppSettings.instance.UI.UriClick);
		instance.GetComponent<AudioSource>().PlayOneShot(clip, volume);
	}
	//==================================================================================================================
	protected override void DoAwake()
	{
		gameObject.AddComponent<AudioSource>();
	}
	//==================================================================================================================
}
