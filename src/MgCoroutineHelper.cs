/*
 * Runs a callback after a delay by starting a coroutine on the singleton instance, which is
 * created on first use when none exists yet. The coroutine waits the given seconds of player time,
 * then calls the callback once. A null callback is not caught when it is passed in; it throws only
 * when the wait ends.
 */
using System;
using System.Collections;
using UnityEngine;
//======================================================================================================================
public class MgCoroutineHelper : GlobalSingletonBehaviour<MgCoroutineHelper>
{
	//==================================================================================================================
	/// <summary>
	/// Runs the callback after that many seconds of player time.
	/// </summary>
	public static void WaitThenCallback(float seconds, Action callback)
	{
		instance.StartCoroutine(DoWaitThenCallback(seconds, callback));
	}
	//==================================================================================================================
	static IEnumerator DoWaitThenCallback(float seconds, Action callback)
	{
		yield return new WaitForSeconds(seconds);
		callback();
	}
	//==================================================================================================================
}
