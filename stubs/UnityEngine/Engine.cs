// Stand-in for the Unity engine, not the engine itself: it runs the frames, coroutines, invokes and
// clips the scripts rely on, in simulated time, and prints what a player would see to stdout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The player loop, and what the start needs of the engine: objects, prefabs, key presses and frames.
	/// </summary>
	public static class Engine {
		/// <summary>Simulated seconds a frame takes before Time.timeScale.</summary>
		public const float FrameTime = 1f / 30f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Routine> invokes = new List<Routine> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static readonly string[] messages = { "Awake", "Start", "Update" };

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public string method;
			public float due;
			public int frame;
		}

		public static void Reset () {
			objects.Clear ();
			prefabs.Clear ();
			routines.Clear ();
			invokes.Clear ();
			quit = false;
			Time.timeScale = 1f;
			Time.time = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Input.pressed.Clear ();
			Input.down.Clear ();
			PlayerPrefs.ints.Clear ();
			Screen.full = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		/// <summary>The live object of that name, shown or hidden.</summary>
		public static GameObject Find (string name) {
			return objects.Find (o => o.name == name);
		}

		/// <summary>Takes the object out of the scene; Resources.Load hands it out under path.</summary>
		public static void RegisterPrefab (string path, GameObject prefab) {
			objects.Remove (prefab);
			prefabs [path] = prefab;
		}

		public static void PressKey (KeyCode key) {
			Input.pressed.Add (key);
		}

		public static bool Pending {
			get { return routines.Count > 0 || invokes.Count > 0 || objects.Exists (o => Array.Exists (o.GetComponents<Animation> (), a => a.isPlaying)); }
		}

		/// <summary>
		/// Runs frames until nothing waits, and one frame more so that the scripts' Update sees it, or for
		/// at most that many simulated seconds.
		/// </summary>
		public static void RunUntilIdle (float seconds) {
			float end = Time.realtimeSinceStartup + seconds;
			int idleFrames = 0;
			while (!quit && idleFrames < 2 && Time.realtimeSinceStartup < end) {
				Frame ();
				idleFrames = Pending ? 0 : idleFrames + 1;
			}
		}

		public static void Frame () {
			Input.down.Clear ();
			Input.down.UnionWith (Input.pressed);
			Input.pressed.Clear ();
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += FrameTime;

			GameObject[] live = objects.ToArray ();
			for (int stage = 0; stage < messages.Length; stage++) {
				foreach (GameObject go in live) {
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ()) {
						if (!go.destroyed && go.activeInHierarchy && mb.stage == stage) {
							mb.stage = Math.Min (stage + 1, 2);
							Call (mb, messages [stage]);
						}
					}
				}
			}
			foreach (Routine r in invokes.ToArray ()) {
				if (Time.time >= r.due && invokes.Remove (r)) {
					Call (r.owner, r.method);
				}
			}
			foreach (Routine r in routines.ToArray ()) {
				if (r.frame < Time.frameCount && Time.time >= r.due && routines.Contains (r)) {
					Advance (r);
				}
			}
			foreach (GameObject go in live) {
				foreach (Component c in go.GetComponents<Component> ()) {
					c.Tick ();
				}
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (go.destroyed) {
					objects.Remove (go);
					routines.RemoveAll (r => r.owner.gameObject == go);
					invokes.RemoveAll (r => r.owner.gameObject == go);
					Show (go.name, "destroyed");
				}
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps) {
			Routine r = new Routine { owner = owner, steps = steps };
			routines.Add (r);
			Advance (r);
		}

		internal static void StopCoroutine (IEnumerator steps) {
			routines.RemoveAll (r => r.steps == steps);
		}

		internal static void Invoke (MonoBehaviour owner, string method, float time) {
			invokes.Add (new Routine { owner = owner, method = method, due = Time.time + time });
		}

		internal static bool IsInvoking (MonoBehaviour owner, string method) {
			return invokes.Exists (r => r.owner == owner && r.method == method);
		}

		/// <summary>Runs a coroutine up to its next yield; an exception ends it and is logged.</summary>
		static void Advance (Routine r) {
			try {
				if (!r.steps.MoveNext ()) {
					routines.Remove (r);
					return;
				}
			} catch (Exception e) {
				routines.Remove (r);
				Debug.LogError (e);
				return;
			}
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.due = Time.time + (wait == null ? 0f : wait.seconds);
			r.frame = Time.frameCount;
		}

		/// <summary>Calls a script's method by name, private or not, as the engine sends its messages.</summary>
		static void Call (MonoBehaviour mb, string name) {
			string key = mb.GetType ().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				m = methods [key] = mb.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			try {
				if (m != null) {
					m.Invoke (mb, null);
				}
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		/// <summary>Prints one visible change, with the simulated time it happened at.</summary>
		public static void Show (string who, string what) {
			Console.WriteLine (Time.realtimeSinceStartup.ToString ("0.00", CultureInfo.InvariantCulture) + "s " + who + ": " + what);
		}
	}
}
