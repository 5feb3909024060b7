// Stand-in for the cross-platform input plug-in: its virtual axes are Unity's input axes.
using UnityEngine;

public static class CrossPlatformInput {
	public static float GetAxis(string name) { return Input.GetAxis(name); }
}
