// Stand-in for the Unity engine, not the engine itself: values, assets, small components and the
// engine's static services (time, input, screen, storage, logging).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { Return }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, BlackBerryPlayer, WP8Player }

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator * (Vector2 v, float f) {
			return new Vector2 (v.x * f, v.y * f);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>A blank placeholder for the missing art.</summary>
	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color (1f, 1f, 1f, 1f);
	}

	public class TextAsset : Object {
		public TextAsset (string text) {
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AudioSource : Behaviour {
		public void Play () {
			Engine.Show (gameObject.name, "plays");
		}
	}

	public static class Resources {
		/// <summary>A TextAsset from Resources/path.xml beside the program, or a registered prefab; else null.</summary>
		public static Object Load (string path, Type type) {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".xml");
			GameObject prefab;
			if (type == typeof (TextAsset)) {
				return File.Exists (file) ? new TextAsset (File.ReadAllText (file)) : null;
			}
			return type == typeof (GameObject) && Engine.prefabs.TryGetValue (path, out prefab) ? prefab : null;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path, typeof (T)) as T;
		}
	}

	/// <summary>Simulated time: each frame adds Engine.FrameTime times timeScale.</summary>
	public static class Time {
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}
	}

	public static class Screen {
		internal static bool full;

		public static bool fullScreen {
			get { return full; }
			set {
				if (full != value) {
					full = value;
					Engine.Show ("Screen", value ? "full screen on" : "full screen off");
				}
			}
		}
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Only raises Engine.quit, which ends CommandLoop's loop and RunUntilIdle, and prints a
		/// line; Unity closes the player.
		/// </summary>
		public static void Quit () {
			Engine.quit = true;
			Engine.Show ("Application", "quit");
		}

		/// <summary>
		/// Prints the URL and opens nothing; Unity hands it to the device to open.
		/// </summary>
		public static void OpenURL (string url) {
			Engine.Show ("Application", "opens " + url);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static int GetInt (string key) {
			int value;
			ints.TryGetValue (key, out value);
			return value;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float) Math.Round (f);
		}
	}

	/// <summary>Writes to stderr.</summary>
	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogWarning (object message) {
			Console.Error.WriteLine ("Warning: " + message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine ("Error: " + message);
		}
	}
}
