// The example host: plays the part of Unity's host for the game's scripts. It registers the scenes
// and builds their objects as the editor's scenes and inspector would, then reads commands, one a
// line, and turns them into frames, input and physics messages.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	const float Step = 0.02f;
	static GameObject lastHit;

	public static void Main() { Run(Console.In); }

	/// <summary>Starts a fresh engine and runs the commands to the end of the input.</summary>
	public static void Run(TextReader commands) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Screen.width = 1280;
		Screen.height = 800;
		foreach (string empty in new[] { "Menu", "LevelSelection", "GameWin" }) Engine.Register(empty, () => { });
		Engine.Register("Loading", () => AddScreen<Loading>(0).LoaderImg = Enumerable.Range(1, 4).Select(i => new Texture { name = "Loader" + i }).ToArray());
		Engine.Register("LevelComplete", () => AddScreen<LevelComplete>(-1));
		Engine.Register("LevelFail", () => AddScreen<LevelFail>(-1));
		for (int level = 1; level <= 15; level++) {
			int number = level;
			Engine.Register("Level" + number, () => BuildLevel(number));
		}
		// TestTimer's object is made once; a frame wakes it, and it keeps itself across scenes.
		new GameObject("TestTimer").AddComponent<TestTimer>();
		Engine.Frame(0);
		lastHit = null;
		string line;
		while ((line = commands.ReadLine()) != null) {
			line = line.Trim();
			if (line != "" && !line.StartsWith("#") && !Do(line)) Console.WriteLine("Unknown command: " + line);
		}
	}

	/// <summary>Runs one command; false when it is not understood.</summary>
	static bool Do(string line) {
		string[] words = line.Split(' ', 2);
		string command = words[0], arg = words.Length > 1 ? words[1].Trim() : "";
		GameObject shark = GameObject.FindWithTag("Player"), other;
		float seconds;
		KeyCode key;
		Vector2 point;
		switch (command) {
			case "level":
				Engine.Load(arg);
				break;
			case "wait":
				if (!float.TryParse(arg, out seconds)) return false;
				for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Engine.Frame(Step);
				return true;
			case "hold":
			case "release":
				if (!Enum.TryParse(arg, out key)) return false;
				Input.SetKey(key, command == "hold");
				return true;
			case "press":
				if (!Enum.TryParse(arg, out key)) return false;
				Input.SetKey(key, true);
				Engine.Frame(Step);
				Input.SetKey(key, false);
				return true;
			case "click":
			case "tap":
				if (!Point(arg, out point)) return Missing(arg);
				if (command == "click") Input.Click(point);
				else Input.Tap(point);
				break;
			case "hit":
			case "rest":
				if (arg == "" && (command == "rest" || lastHit == null)) return false;
				if (shark == null) return Missing("Player");
				if (arg != "") {
					lastHit = new GameObject(arg) { tag = arg };
					lastHit.AddComponent<Rigidbody>();
				}
				shark.SendMessage(command == "hit" ? "OnCollisionEnter" : "OnCollisionStay", new Collision(lastHit));
				break;
			case "enter":
			case "stay":
			case "leave":
				other = GameObject.Find(arg);
				if (shark == null || other == null) return Missing(shark == null ? "Player" : arg);
				string message = command == "enter" ? "OnTriggerEnter" : command == "stay" ? "OnTriggerStay" : "OnTriggerExit";
				shark.SendMessage(message, other.GetComponent<Collider>());
				other.SendMessage(message, shark.GetComponent<Collider>());
				break;
			case "show":
				Show();
				return true;
			default:
				return false;
		}
		Engine.Frame(Step);
		return true;
	}

	/// <summary>The centre of the named GUITexture, or the pixel "X Y".</summary>
	static bool Point(string arg, out Vector2 point) {
		string[] xy = arg.Split(' ');
		GameObject target = GameObject.Find(arg);
		float x, y;
		point = new Vector2();
		if (xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y)) point = new Vector2(x, y);
		else if (target == null || target.guiTexture == null) return false;
		else {
			Rect r = target.guiTexture.GetScreenRect();
			point = new Vector2(r.x + r.width / 2, r.y + r.height / 2);
		}
		return true;
	}

	static bool Missing(string name) {
		Console.WriteLine("No " + name + " in the scene");
		return true;
	}

	/// <summary>The scene, time, saved prefs, what the active GUI shows, and the shark.</summary>
	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + N(Time.time) + ", timeScale " + Time.timeScale);
		foreach (var pref in PlayerPrefs.values) Console.WriteLine("pref " + pref.Key + " = " + pref.Value);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			if (o.guiText != null) Console.WriteLine("text " + o.name + ": " + o.guiText.text);
			if (o.guiTexture == null) continue;
			Rect r = o.guiTexture.GetScreenRect();
			Console.WriteLine("texture " + o.name + " at " + N(r.x) + ", " + N(r.y) + " size " + N(r.width) + " x " + N(r.height) + (o.guiTexture.enabled ? "" : ", disabled"));
		}
		GameObject shark = GameObject.FindWithTag("Player");
		if (shark == null) return;
		Vector3 p = shark.transform.position;
		Console.WriteLine("shark at " + N(p.x) + ", " + N(p.y) + ", " + N(p.z) + " heading " + N(shark.transform.eulerAngles.y) + " clip " + (shark.GetComponent<Animation>().clip ?? "none"));
	}

	static string N(float f) { return f.ToString("0.##"); }

	/// <summary>A level: the objects that the scripts find by name or tag, and the fields that the inspector sets.</summary>
	static void BuildLevel(int level) {
		new GameObject("MainCamera") { tag = "MainCamera" };
		GameObject manager = new GameObject("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		manager.AddComponent<TimeManager>();
		game.LevelTarget = level + 2;
		game.WishBoard = new GameObject("WishBoard");
		game.CongratsBoard = AddTexture("CongratsBoard", 0, 0);
		game.NextButton = AddTexture("NextButton", 0, 0);
		game.Share = AddTexture("Share", 0, 0);
		new GameObject("water_plane_top");
		AddText("ScorePop", 0.5f, 0.4f);
		AddText("TaskText", 0, 0);
		AddText("CounterText", 0.9f, 0.95f);
		AddText("ScoreHUD", 0.1f, 0.95f);
		AddTexture("TaskPatch", 0.22f, 0.45f);
		AddTexture("TaskClose", 0.78f, 0.5f);
		AddTexture("CounterIcon", 0.85f, 0.92f);
		AddTexture("TimerIcon", 0.45f, 0.92f);
		AddTexture("ScoreIcon", 0.05f, 0.92f);
		GameObject healthBar = new GameObject("HealthBarObjs");
		foreach (string part in new[] { "HealthBarFill", "HealthBarFrame", "HealthCroc" }) AddTexture(part, 0.3f, 0.92f, healthBar);
		AddTexture("AttackButn", 0.88f, 0.05f, new GameObject("Controlls"));
		new GameObject("BloodParticle").AddComponent<ParticleSystem>();
		if (level == 1) {
			GameObject help = new GameObject("HelpObjects");
			AddTexture("HelpPop", 0.17f, 0.2f, help);
			AddTexture("HelpOk", 0.44f, 0.25f, help);
		}
		GameObject shark = new GameObject("Shark") { tag = "Player" };
		shark.AddComponent<Animation>()["Jump"].loop = false;
		shark.AddComponent<Rigidbody>();
		shark.AddComponent<Collider>();
		shark.AddComponent<Controller>();
		new GameObject("Armature").transform.parent = shark.transform;
		for (int i = 1; i <= game.LevelTarget + 1; i++) {
			GameObject enemy = new GameObject("Enemy" + i) { tag = i % 2 == 1 ? "EnemyMale" : "EnemyFeMale" };
			enemy.transform.position = new Vector3(4 * i, 0, 10);
			enemy.AddComponent<Collider>().isTrigger = true;
			enemy.AddComponent<Renderer>();
			enemy.AddComponent<Enemy>();
			enemy.AddComponent<MaterialRandomizer>().MyDresses = Enumerable.Range(1, 3).Select(d => new Material { name = "Dress" + d }).ToArray();
		}
	}

	/// <summary>
	/// A screen's script, with each of its GUITexture and GUIText fields on an object of the field's
	/// name. Below the screen (y -1) each part starts a screen lower than the one before, so that no
	/// two overlap before they spring in.
	/// </summary>
	static T AddScreen<T>(float y) where T : MonoBehaviour, new() {
		T script = new GameObject(typeof(T).Name).AddComponent<T>();
		int part = 0;
		foreach (FieldInfo field in typeof(T).GetFields()) {
			if (field.FieldType == typeof(GUITexture)) field.SetValue(script, AddTexture(field.Name, 0, y * ++part));
			if (field.FieldType == typeof(GUIText)) field.SetValue(script, AddText(field.Name, 0, y * ++part));
		}
		return script;
	}

	static GUITexture AddTexture(string name, float x, float y, GameObject parent = null) {
		GUITexture texture = Place(name, x, y, parent).AddComponent<GUITexture>();
		texture.texture = new Texture { name = name };
		return texture;
	}

	static GUIText AddText(string name, float x, float y) { return Place(name, x, y, null).AddComponent<GUIText>(); }

	static GameObject Place(string name, float x, float y, GameObject parent) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		if (parent != null) o.transform.parent = parent.transform;
		return o;
	}
}
