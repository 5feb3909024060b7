// Stand-in for Unity's engine: input, screen, saved prefs, level loading, time and the log. The host
// sets the input; what a person would see goes to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static readonly List<Touch> touches = new List<Touch>();
		static bool clicked;

		public static Vector3 mousePosition { get; private set; }
		public static bool anyKey { get { return held.Count > 0 || clicked; } }
		public static int touchCount { get { return touches.Count; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>"Vertical" from the up and down arrows, "Horizontal" from right and left.</summary>
		public static float GetAxis(string axisName) {
			if (axisName == "Vertical") return (GetKey(KeyCode.UpArrow) ? 1 : 0) - (GetKey(KeyCode.DownArrow) ? 1 : 0);
			if (axisName == "Horizontal") return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
			return 0;
		}

		/// <summary>The host keeps a key down, or lets it go; a key is "down" in the first frame it is held.</summary>
		public static void SetKey(KeyCode key, bool down) {
			if (down && held.Add(key)) pressed.Add(key);
			if (!down) held.Remove(key);
		}

		/// <summary>The host presses the left button at a pixel for the next frame.</summary>
		public static void Click(Vector2 position) {
			mousePosition = position;
			clicked = true;
		}

		/// <summary>The host begins a touch at a pixel for the next frame.</summary>
		public static void Tap(Vector2 position) { touches.Add(new Touch { position = position, phase = TouchPhase.Began }); }

		internal static void EndFrame() {
			pressed.Clear();
			touches.Clear();
			clicked = false;
		}

		internal static void Reset() {
			EndFrame();
			held.Clear();
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen {
		public static int width { get; set; }
		public static int height { get; set; }
		public static ScreenOrientation orientation { get; set; }
	}

	public enum Space { World, Self }

	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key) {
			int value;
			return values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static void OpenURL(string url) { Console.WriteLine("URL opened: " + url); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
