// The start: plays the engine's part. It builds the scene, runs its first frame, then reads
// commands from standard input until the input ends or the app asks the device to exit.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		AppScene.Build();
		// Prints each pnsNotification the app broadcasts, marking whether it arrived while the app
		// was active or in the background.
		Messenger.AddListener<string, Dictionary<string, object>, bool>(AppState.EventTypes.pnsNotification,
			(message, data, isActive) => Console.WriteLine("[app] pnsNotification: " + message + (isActive ? " (active)" : " (in background)")));
		// The scene's first frame runs before any command is read.
		Player.Step();
		string line;
		// The exit flag is checked before each read, so the loop stops right after the command
		// that made the app exit, or at end of input.
		while (!AndroidDevice.exitRequested && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped, so a command
			// script can carry comments.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			try
			{
				// A failing command, such as a missing argument or an unknown object name, is
				// printed after "?", and reading goes on.
				Run(words[0], words.Skip(1).ToArray());
			}
			catch (Exception e)
			{
				Console.WriteLine("? " + e.Message);
			}
		}
	}

	static void Run(string command, string[] args)
	{
		switch (command)
		{
			// The invariant culture makes "0.5" mean half a second on any system locale.
			case "wait": Player.Run(float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "tap": Find(args[0]).SendMessage("OnMouseUpAsButton"); Player.Step(); break;
			case "send":
				int number;
				// The third word becomes the message argument: an int when it parses, so "send
				// gate Answer 7" passes 7, otherwise the word itself. With fewer than three words
				// no argument is sent.
				object arg = args.Length < 3 ? null : int.TryParse(args[2], out number) ? number : (object)args[2];
				Find(args[0]).SendMessage(args[1], arg);
				Player.Step();
				break;
			// Key names match the KeyCode values ignoring case.
			case "key": Player.ReleaseKey(Enum.Parse<KeyCode>(args[0], true)); break;
			case "pause": Player.Pause(true); break;
			case "resume": Player.Pause(false); break;
			case "install": AndroidDevice.installedPackages.Add(args[0]); break;
			case "uninstall": AndroidDevice.installedPackages.Remove(args[0]); break;
			case "push": OneSignal.Deliver(string.Join(" ", args)); break;
			case "show": Find(args[0]).SetActive(true); break;
			case "hide": Find(args[0]).SetActive(false); break;
			case "look": Look(args[0]); break;
			default: Console.WriteLine("? wait, tap, send, key, pause, resume, install, uninstall, push, show, hide or look"); break;
		}
	}

	static GameObject Find(string name)
	{
		var go = GameObject.Find(name);
		// GameObject.Find sees active objects only, so inactive ones built by AppScene are found
		// by name in its table.
		if (go == null) AppScene.objects.TryGetValue(name, out go);
		if (go == null) throw new ArgumentException(name + " is not in the scene");
		return go;
	}

	static void Look(string name)
	{
		var go = Find(name);
		// Lists every component type name except Transform, which each object has.
		var text = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position
			+ " [" + string.Join(", ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]";
		var animator = go.GetComponent<Animator>();
		if (animator != null) text += " triggers " + string.Join(",", animator.triggers);
		var audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.isPlaying) text += " playing " + (audio.clip != null ? audio.clip.name : "a sound");
		Console.WriteLine(text);
	}
}
