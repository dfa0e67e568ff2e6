using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The tests share the player, the scene and the app's singletons: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a cleared player, with the console captured for what the app logs.
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();
	readonly TextWriter _console = Console.Out;

	protected SceneTest()
	{
		Player.Reset();
		Yingdao.i = 0;
		Melrovik_ChooseAR.Is_ARCamera = false;
		Console.SetOut(log);
	}

	// The engine logs what a script throws and goes on: no test may pass over such an error.
	public void Dispose()
	{
		Console.SetOut(_console);
		Player.Reset();
		Assert.DoesNotContain("ERROR", log.ToString());
	}

	// The scene as the example builds it, after its first frame.
	protected static void Load()
	{
		AppScene.Build();
		Player.Step();
	}

	protected static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		return go != null ? go : AppScene.objects[name];
	}

	protected static void Tap(string name)
	{
		Find(name).SendMessage("OnMouseUpAsButton");
	}

	// The frame the key is released in, then the frame that runs what it invoked.
	protected static void Escape()
	{
		Player.ReleaseKey(KeyCode.Escape);
		Player.Step();
	}

	// The parental gate's question, as it was logged last.
	protected int GateAnswer()
	{
		var match = Regex.Match(log.ToString(), @"how much is (\d) \+ (\d)\?", RegexOptions.RightToLeft);
		return int.Parse(match.Groups[1].Value) + int.Parse(match.Groups[2].Value);
	}
}
