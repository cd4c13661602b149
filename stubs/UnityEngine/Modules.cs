// Stand-in for the Unity engine (UnityEngine): physics, animation, sound, GUI, input, time and the application.
// No rendering and no physics simulation: a rigidbody moves by its velocity, a collider is a sphere of radius 0.5.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool freezeRotation;
		public override string ToString() => "Rigidbody velocity " + velocity + (freezeRotation ? "" : ", rotation free");
	}

	public class Collider : Component {
	}

	public class CharacterController : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			Vector3 d = direction.normalized;
			foreach (GameObject o in Engine.objects) {
				Collider c = o.GetComponent<Collider>();
				if (!c || !o.activeInHierarchy) continue;
				Vector3 toCentre = o.transform.position - origin;
				float along = Vector3.Dot(toCentre, d);
				float inside = 0.25f - (Vector3.Dot(toCentre, toCentre) - along * along);
				float enter = along - (float)Math.Sqrt(Math.Max(inside, 0));
				if (inside >= 0 && enter >= 0 && enter <= nearest) {
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}

	public class AnimationClip : Object {
		public float length = 1;
		public bool isLooping;
	}

	public class AnimationState {
		public AnimationClip clip;
		public float speed = 1, time;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states[name];
		public AnimationClip GetClip(string name) => states[name].clip;
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public bool IsPlaying(string name) => playing == name;
		/// <summary>
		/// The switch here is instant with no blending, unlike Unity's CrossFade, which fades the
		/// new clip in over a default of 0.3 seconds.
		/// </summary>
		public void CrossFade(string animation) { if (playing != animation) Play(animation); }
		public void Play(string animation) {
			states[animation].time = 0;
			if (playing != animation) Engine.Print(gameObject.name + " animation " + animation);
			playing = animation;
		}
		internal void Advance() {
			if (playing == null) return;
			AnimationState s = states[playing];
			s.time += Time.deltaTime * s.speed;
			if (!s.clip.isLooping && s.time >= s.clip.length) playing = null;
		}
		public override string ToString() => "Animation " + (playing == null ? "stopped" : playing + " at speed " + states[playing].speed);
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		bool playing;
		public void Play() { playing = true; Engine.Print(gameObject.name + " plays " + clip.name); }
		public void Stop() { playing = false; Engine.Print(gameObject.name + " stops"); }
		public void PlayOneShot(AudioClip clip) { Engine.Print(gameObject.name + " plays " + clip.name); }
		public override string ToString() => "AudioSource " + (playing ? "playing " + clip.name : "silent");
	}

	public static class AudioListener {
		static float level = 1;
		public static float volume {
			get => level;
			set { if (value != level) Engine.Print("volume " + value); level = value; }
		}
	}

	public class ParticleSystem : Component {
		public void Play() { Engine.Print(gameObject.name + " particles play"); }
	}

	public class Material {
		public string name;
		Color shade = new Color(1, 1, 1, 1);
		public Color color {
			get => shade;
			set { shade = value; Engine.Print(name + " colour " + value); }
		}
	}

	public class Renderer : Component {
		Material shared;
		public Material material => shared ?? (shared = new Material { name = gameObject.name });
		public override string ToString() => "Renderer colour " + material.color;
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault();
		// A plain perspective: a vertical field of view of 60 degrees over the whole screen.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height * 0.866f;
			return new Vector3(Screen.width / 2f + p.x / p.z * focal, Screen.height / 2f + p.y / p.z * focal, p.z);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Component {
		public Rect pixelInset;
		public override string ToString() => "GUITexture pixelInset " + pixelInset;
	}

	public class GUIText : Component {
		public Vector2 pixelOffset;
		public int fontSize;
		public override string ToString() => "GUIText pixelOffset " + pixelOffset + ", fontSize " + fontSize;
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add(image.name + " " + position); }
	}

	public static class Screen {
		/// <summary>
		/// These are writable fields here, which the screen command sets, unlike Unity, where
		/// Screen.width and height are read-only.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Time {
		static float scale = 1;
		/// <summary>
		/// This is a plain writable field here, unlike Unity, where deltaTime is a read-only
		/// property.
		/// </summary>
		public static float deltaTime;
		public static float timeScale {
			get => scale;
			set { if (value != scale) Engine.Print("time scale " + value); scale = value; }
		}
	}

	public enum KeyCode { UpArrow, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.key == key;
		/// <summary>
		/// This is true in every frame while Engine.key holds the key, unlike Unity, where
		/// GetKeyDown is true only in the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => Engine.key == key;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which keeps PlayerPrefs stored
		/// between runs. A missing key gives 0 in both.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { ints[key] = value; Engine.Print("PlayerPrefs " + key + " = " + value); }
	}

	public static class Application {
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.nextLevel = name; }
		public static void Quit() { Engine.quitting = true; Engine.Print("quit"); }
		public static void OpenURL(string url) { Engine.Print("open " + url); }
	}
}
