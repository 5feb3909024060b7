// Stand-in for the iTween tweening plug-in: MoveTo moves an object's x and y to the targets over
// "time" seconds after "delay", evenly; Stop ends the object's tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float x, y, time, delay, elapsed;
	Vector3 from;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>A move to the same target as the one running goes on with it; any other replaces it.</summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		float x = Convert.ToSingle(args["x"]), y = Convert.ToSingle(args["y"]);
		iTween running = target.GetComponent<iTween>();
		if (running != null && running.x == x && running.y == y) return;
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.x = x;
		tween.y = y;
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = Convert.ToSingle(args["delay"]);
		tween.from = target.transform.position;
	}

	public static void Stop(GameObject target) {
		iTween running = target.GetComponent<iTween>();
		if (running != null) Destroy(running);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Math.Clamp((elapsed - delay) / time, 0, 1);
		transform.position = new Vector3(from.x + (x - from.x) * t, from.y + (y - from.y) * t, from.z);
		if (t >= 1) Destroy(this);
	}
}
