// Stand-in for the engine's player loop, clock, input and console (Time, Input, KeyCode, Debug,
// WaitForSeconds), with a host side for example/ and tests/: step frames, release a key, pause
// and resume, and clear the scene and all stand-in state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public const float frameLength = 0.1f;

		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
		}

		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Call> coroutines = new List<Call>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static double clock;

		public static bool paused { get; private set; }

		// One frame: Start for new behaviours, due Invokes and coroutines, Update, then the destroys.
		public static void Step(float seconds = frameLength)
		{
			clock += seconds;
			foreach (var b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Message(b, "Start", new object[0], out _);
			}
			foreach (var call in invokes.ToList().Where(c => c.due <= clock))
			{
				invokes.Remove(call);
				if (call.owner != null) Message(call.owner, call.method, new object[0], out _);
			}
			foreach (var co in coroutines.ToList().Where(c => c.due <= clock))
			{
				if (co.owner == null || !co.owner.gameObject.activeInHierarchy || !Advance(co)) coroutines.Remove(co);
			}
			foreach (var b in Behaviours().Where(b => b.started))
				Message(b, "Update", new object[0], out _);
			Input.keysUp.Clear();
			foreach (var obj in destroyQueue.ToList()) Remove(obj);
			destroyQueue.Clear();
		}

		// A prefab: kept out of the scene, it is only instantiated.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { prefab = true };
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frameLength); n > 0; n--) Step();
		}

		public static void ReleaseKey(KeyCode key)
		{
			Input.keysUp.Add(key);
			Step();
		}

		public static void Pause(bool pause)
		{
			paused = pause;
			foreach (var b in Behaviours()) Message(b, "OnApplicationPause", new object[] { pause }, out _);
		}

		public static void Reset()
		{
			foreach (var go in GameObject.Live()) Remove(go);
			foreach (var asset in ScriptableObject.all) asset.destroyed = true;
			ScriptableObject.all.Clear();
			GameObject.all.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Input.keysUp.Clear();
			clock = 0;
			paused = false;
			PlayerPrefs.values.Clear();
			AndroidDevice.Reset();
			Messenger.eventTable.Clear();
			OneSignal.Reset();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.Live().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.awoken).ToList();
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour b) Message(b, "Awake", new object[0], out _);
		}

		// The engine finds its messages by name, private or not, on the class or any base class.
		internal static bool Message(MonoBehaviour target, string method, object[] args, out object result)
		{
			result = null;
			for (var t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(mi => mi.Name == method && mi.GetParameters().Length == args.Length);
				if (m == null) continue;
				try
				{
					result = m.Invoke(target, args);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogError(e.InnerException);
				}
				return true;
			}
			return false;
		}

		internal static bool Advance(Call co)
		{
			try
			{
				if (!co.routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				return false;
			}
			var wait = co.routine.Current as WaitForSeconds;
			co.due = clock + (wait == null ? 0 : wait.seconds);
			return true;
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
				foreach (var c in go.components.ToList()) Remove(c);
				go.transform.parent = null;
				GameObject.all.Remove(go);
			}
			var component = obj as Component;
			if (component != null && !(component is Transform))
			{
				if (component.awoken && component is MonoBehaviour b) Message(b, "OnDestroy", new object[0], out _);
				component.gameObject.components.Remove(component);
			}
			obj.destroyed = true;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Time advances only when Step is called, by 0.1 s per frame unless told otherwise, never
		/// by the real clock as Unity's does.
		/// </summary>
		public static float time { get { return (float)Player.clock; } }
	}

	/// <summary>
	/// Only Escape is defined in this stub, where Unity's KeyCode holds every key.
	/// </summary>
	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		/// <summary>
		/// True only for keys released through Player.ReleaseKey during the current Step, where
		/// Unity reads the device.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>
		/// Errors go to standard output with an "ERROR: " prefix rather than to Unity's console.
		/// </summary>
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
