// Stand-in for the Unity engine (UnityEngine): objects, components, messages and the frame loop.
// Not the engine: only what src/ and the example call, printing what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Truth here is only a null test, while Unity's Object also counts a destroyed object as
		/// false.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;
		public override string ToString() => GetType().Name;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Renderer renderer => GetComponent<Renderer>();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (value != activeSelf) Engine.Print(name + (value ? " shown" : " hidden"));
			activeSelf = value;
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy && o.IsUnder(this)).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
		bool IsUnder(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.IsUnder(root);

		public void BroadcastMessage(string message, object arg) {
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>()) Engine.Send(b, message, arg);
		}
		/// <summary>
		/// A tag that no object carries gives an empty array here, while Unity throws for a tag
		/// that is not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
		/// <summary>
		/// This also finds hidden objects, and when names repeat it returns the first one built.
		/// Unity's GameObject.Find returns only active objects.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Send(this, methodName)); }
		public void StartCoroutine(IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			Engine.Step(r);
		}
		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time)); }
		IEnumerator Later(string methodName, float time) {
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			// Position and rotation chain through parents without any scale, unlike Unity, whose
			// transforms also apply each parent's scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void RotateAroundLocal(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle * 57.29578f, axis); }
	}

	// The host's side: the scenes, the frame loop and what is printed.
	public static class Engine {
		public class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Routine> routines = new List<Routine>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static KeyCode? key;
		public static bool building, quitting;
		internal static string nextLevel;
		internal static List<string> drawn = new List<string>();
		static string lastDrawn = "";

		public static void Print(string line) { if (!building) Console.WriteLine(line); }

		public static object Send(MonoBehaviour b, string message, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				return m == null ? null : m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Report(b, message, e.InnerException);
				return null;
			}
		}
		static void Report(MonoBehaviour b, string message, Exception e) {
			Print(e.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.Message);
		}

		internal static void Step(Routine r) {
			try {
				if (r.steps != null && r.steps.MoveNext()) {
					WaitForSeconds w = r.steps.Current as WaitForSeconds;
					r.wait = w == null ? 0 : w.seconds;
					return;
				}
			} catch (Exception e) {
				Report(r.owner, "coroutine", e);
			}
			routines.Remove(r);
		}

		public static void Load(string level) {
			objects.Clear();
			routines.Clear();
			nextLevel = null;
			lastDrawn = "";
			Application.loadedLevelName = level;
			building = true;
			Action build;
			if (scenes.TryGetValue(level, out build)) build();
			building = false;
			Print("level " + level + " loaded");
			Frame();
		}

		static T[] Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		static void SendAll(string message) {
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) if (b.started) Send(b, message);
		}

		// One frame: Starts, a physics step, Update, coroutines and Invokes, OnGUI; a level asked for is loaded at its end.
		public static void Frame() {
			Routine[] waiting = routines.ToArray();
			foreach (MonoBehaviour b in Active<MonoBehaviour>()) {
				if (b.started) continue;
				b.started = true;
				IEnumerator start = Send(b, "Start") as IEnumerator;
				if (start != null) b.StartCoroutine(start);
			}
			// Every frame lasts a fixed 0.02 s of game time and runs FixedUpdate at most once.
			// Unity measures real frame time and may run FixedUpdate several times in a frame, or
			// not at all.
			Time.deltaTime = 0.02f * Time.timeScale;
			if (Time.timeScale > 0) {
				SendAll("FixedUpdate");
				foreach (Rigidbody body in Active<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
			}
			SendAll("Update");
			foreach (Routine r in waiting) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 0.0001f) Step(r);
			}
			foreach (Animation animation in Active<Animation>()) animation.Advance();
			SendAll("OnGUI");
			string marks = string.Join(" ", drawn);
			if (marks != lastDrawn) Print("markers: " + (marks == "" ? "none" : marks));
			lastDrawn = marks;
			drawn.Clear();
			key = null;
			if (nextLevel != null) Load(nextLevel);
		}

		// `show NAME`: the object and its components' state.
		public static string Show(GameObject o) {
			return o.name + (o.activeInHierarchy ? "" : " (hidden)") + " at " + o.transform.position + " facing " + o.transform.forward
				+ ": " + string.Join(", ", o.components.Where(c => !(c is Transform)));
		}
	}
}
