// Stand-in for the iTween package: MoveTo moves an object to "position" over "time" seconds of
// player frames, as a behaviour on that object that leaves when the move is done.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 _from, _to;
	float _start, _time;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween._from = target.transform.position;
		tween._to = (Vector3)args["position"];
		tween._start = Time.time;
		tween._time = Convert.ToSingle(args["time"]);
	}

	void Update()
	{
		var t = Math.Min(1f, (Time.time - _start) / _time);
		transform.position = _from + (_to - _from) * t;
		if (t >= 1f) Destroy(this);
	}
}
