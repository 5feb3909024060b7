// Stand-in for Unity's engine: the components, assets and messages the game's scripts use. What a
// person would hear goes to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Color color;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Texture texture;
		public Color color;

		/// <summary>The transform's viewport position times the screen size, plus the inset.</summary>
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class Texture : Object { }

	public class Material : Object { }

	public class Renderer : Component {
		public Material material;
	}

	/// <summary>No physics step runs: a force only changes the velocity, as over one 0.02 s step of a unit mass.</summary>
	public class Rigidbody : Component {
		public Vector3 velocity;

		public void AddForce(Vector3 force) { velocity += force * 0.02f; }
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class MeshCollider : Collider { }

	public class CharacterController : Collider { }

	/// <summary>What the host hands to OnCollisionEnter and OnCollisionStay.</summary>
	public class Collision {
		public readonly GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	/// <summary>Plays one clip at a time; a clip that does not loop stops at its end.</summary>
	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip;

		public AnimationState this[string name] {
			get {
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool IsPlaying(string name) { return clip == name; }

		public void CrossFade(string animation, float fadeLength) {
			if (clip != animation) this[animation].normalizedTime = 0;
			clip = animation;
		}

		internal void Advance() {
			if (clip == null) return;
			AnimationState state = this[clip];
			state.normalizedTime += Time.deltaTime * state.speed / state.length;
			if (state.normalizedTime >= 1 && !state.loop) clip = null;
		}
	}

	public class AnimationState {
		public float speed = 1, normalizedTime, length = 1;
		public bool loop = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("Sound: " + clip.name); }
	}

	public static class Resources {
		/// <summary>A blank clip named after the path.</summary>
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}
}
