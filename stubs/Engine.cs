// Stand-in for Unity's engine: objects, components and the engine's own part, which loads scenes
// and runs frames. It keeps Unity 4's API as the game's scripts call it, and no more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Removes the object at once, from the scene list or from its object's components; Unity
		/// instead delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject) Engine.objects.Remove((GameObject)obj);
			else ((Component)obj).gameObject.components.Remove((Component)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
			gameObject.keep = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;

		/// <summary>A new object joins the loaded scene.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>Calls the named method on each of the object's scripts that has it.</summary>
		public void SendMessage(string methodName, object value) {
			// Here an object with no script that has the method gets no call and no message, while
			// Unity's SendMessage by default logs an error when nothing receives it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) script.Call(methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// Here any tag string either matches or gives null; Unity throws for a tag that is not
		/// defined in the project's tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Animation animation { get { return gameObject.GetComponent<Animation>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.script == this && i.method == methodName); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { script = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	/// <summary>Positions and rotations are kept in world space; a parent only carries whether its children are active.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Transform parent;

		/// <summary>
		/// Here this is the same as rotation, whereas in Unity it is relative to the parent.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.World ? translation : rotation * translation;
		}

		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}

	/// <summary>
	/// The engine's own part, which the scripts never call: the loaded scene's objects, the scenes
	/// the host registered, the frame loop with its invokes, and level loading.
	/// </summary>
	public static class Engine {
		internal class Invocation {
			public MonoBehaviour script;
			public string method;
			public float due, repeat;
		}

		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;

		/// <summary>A fresh engine: no objects, scenes, saved prefs or input, and time at zero.</summary>
		public static void Reset() {
			objects.Clear();
			invokes.Clear();
			scenes.Clear();
			levelToLoad = null;
			Application.loadedLevelName = null;
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Input.Reset();
		}

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>Drops the scene's objects, but for DontDestroyOnLoad ones, and builds the named one.</summary>
		public static void Load(string scene) {
			Action build;
			if (!scenes.TryGetValue(scene, out build)) {
				Console.WriteLine("Error: scene '" + scene + "' couldn't be loaded: it is not registered");
				return;
			}
			foreach (GameObject o in objects.Where(o => !o.keep).ToList()) Object.Destroy(o);
			Application.loadedLevelName = scene;
			build();
			Console.WriteLine("Scene loaded: " + scene);
		}

		/// <summary>One frame of the given length, on scaled time.</summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			// Awake runs in the first frame after AddComponent rather than during AddComponent as
			// in Unity, so a field set right after adding a script is already in place when Awake
			// runs.
			Send("Awake", s => !s.awoken && (s.awoken = true));
			Send("Start", s => s.enabled && !s.started && (s.started = true));
			Send("Update", s => s.enabled);
			invokes.RemoveAll(i => i.script.destroyed || i.script.gameObject.destroyed);
			foreach (Invocation invocation in invokes.Where(i => i.due <= Time.time).ToList()) {
				if (invocation.repeat > 0) invocation.due += invocation.repeat;
				else invokes.Remove(invocation);
				if (!invocation.script.gameObject.destroyed) invocation.script.Call(invocation.method);
			}
			foreach (Animation animation in objects.SelectMany(o => o.components.OfType<Animation>()).ToList()) animation.Advance();
			Send("OnGUI", s => s.enabled);
			if (levelToLoad != null) {
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
			Input.EndFrame();
		}

		static void Send(string message, Func<MonoBehaviour, bool> when) {
			foreach (MonoBehaviour script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
				if (!script.destroyed && !script.gameObject.destroyed && script.gameObject.activeInHierarchy && when(script)) script.Call(message);
		}
	}
}
