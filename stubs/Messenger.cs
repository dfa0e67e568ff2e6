// Stand-in for the Messenger event bus: listeners by event name, broadcast with none to three
// arguments. A broadcast with no listener, or with another signature than the listener's, throws.
using System;
using System.Collections.Generic;

public static class Messenger
{
	public static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Action handler) { Add(eventType, handler); }

	public static void AddListener<T>(string eventType, Action<T> handler) { Add(eventType, handler); }

	public static void AddListener<T, U>(string eventType, Action<T, U> handler) { Add(eventType, handler); }

	public static void AddListener<T, U, V>(string eventType, Action<T, U, V> handler) { Add(eventType, handler); }

	public static void RemoveListener<T, U>(string eventType, Action<T, U> handler)
	{
		Delegate rest = Delegate.Remove(eventTable[eventType], handler);
		if (rest == null)
			eventTable.Remove(eventType);
		else
			eventTable[eventType] = rest;
	}

	public static void Broadcast(string eventType) { Listener<Action>(eventType)(); }

	public static void Broadcast<T>(string eventType, T arg1) { Listener<Action<T>>(eventType)(arg1); }

	public static void Broadcast<T, U>(string eventType, T arg1, U arg2) { Listener<Action<T, U>>(eventType)(arg1, arg2); }

	public static void Broadcast<T, U, V>(string eventType, T arg1, U arg2, V arg3) { Listener<Action<T, U, V>>(eventType)(arg1, arg2, arg3); }

	static void Add(string eventType, Delegate handler)
	{
		Delegate listeners;
		eventTable.TryGetValue(eventType, out listeners);
		// Combining delegates of another signature throws.
		eventTable[eventType] = Delegate.Combine(listeners, handler);
	}

	static TDelegate Listener<TDelegate>(string eventType) where TDelegate : Delegate
	{
		var listener = eventTable[eventType] as TDelegate;
		if (listener == null) throw new InvalidOperationException("Broadcast of " + eventType + " with another signature than its listeners'");
		return listener;
	}
}
