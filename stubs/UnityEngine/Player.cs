// Stand-in for the Unity engine: the player loop, build settings, input, time and saved preferences,
// written from the game's calls and the example's host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The host's side of the player: the scene builders by build index, the frames and the end of the run.
	/// </summary>
	public static class Player {
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static int loadedLevel = -1;
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static int levelToLoad = -1;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		internal class Invoke {
			public MonoBehaviour owner;
			public string method;
			public float next, rate;
		}

		public static GameObject[] Objects {
			get { return objects.ToArray(); }
		}

		/// <summary>
		/// A new run: preferences read again from their file, sound on, nothing pressed, then scene level.
		/// </summary>
		public static void Start(int level) {
			quit = false;
			Time.time = 0;
			PlayerPrefs.values = null;
			AudioListener.pause = false;
			AudioListener.volume = 1;
			Input.SetMouse(false, new Vector3());
			Load(level);
		}

		static void Load(int level) {
			foreach (GameObject go in objects.ToArray()) {
				Object.DestroyImmediate(go);
			}
			toDestroy.Clear();
			invokes.Clear();
			levelToLoad = -1;
			loadedLevel = level;
			scenes[level]();
		}

		/// <summary>
		/// One frame: Awake and Start of the new behaviours, Update, the due invokes, then the
		/// destroys and the level load asked for during the frame.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> fresh = Behaviours(false);
			foreach (MonoBehaviour b in fresh) {
				Send(b, "Awake");
			}
			foreach (MonoBehaviour b in fresh) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours(true)) {
				if (!b.destroyed && b.gameObject.activeInHierarchy) {
					Send(b, "Update");
				}
			}
			foreach (Invoke invoke in invokes.ToArray()) {
				if (invoke.owner.destroyed) {
					invokes.Remove(invoke);
				} else if (Time.time >= invoke.next - 0.0001f) {
					invoke.next += invoke.rate;
					Send(invoke.owner, invoke.method);
				}
			}
			foreach (Object o in toDestroy.ToArray()) {
				Object.DestroyImmediate(o);
			}
			toDestroy.Clear();
			if (levelToLoad >= 0) {
				Load(levelToLoad);
			}
		}

		static List<MonoBehaviour> Behaviours(bool started) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go.activeInHierarchy) {
					foreach (Component c in go.components) {
						MonoBehaviour b = c as MonoBehaviour;
						if ((object)b != null && b.started == started) {
							list.Add(b);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Calls the method of that name on the behaviour's class or the nearest base that has it,
		/// private ones too.
		/// </summary>
		internal static void Send(MonoBehaviour b, string method) {
			Tuple<Type, string> key = Tuple.Create(b.GetType(), method);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			if (m != null) {
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Replaces the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) {
			Player.levelToLoad = index;
		}

		public static void Quit() {
			foreach (GameObject go in Player.Objects) {
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour) {
						Player.Send((MonoBehaviour)c, "OnApplicationQuit");
					}
				}
			}
			PlayerPrefs.Save();
			Player.quit = true;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Screen {
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		static bool mouseDown;

		public static int touchCount {
			get { return touches.Length; }
		}

		/// <summary>
		/// As on a phone, a touch also counts as mouse button 0.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return button == 0 && (mouseDown || touches.Length > 0);
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}

		/// <summary>
		/// The host's side: the mouse button, held or not, at a screen position in pixels.
		/// </summary>
		public static void SetMouse(bool down, Vector3 position) {
			mouseDown = down;
			mousePosition = position;
			touches = new Touch[0];
		}

		/// <summary>
		/// The host's side: the fingers on the screen; the first one moves the mouse position.
		/// </summary>
		public static void SetTouches(params Vector2[] positions) {
			mouseDown = false;
			touches = new Touch[positions.Length];
			for (int i = 0; i < positions.Length; i++) {
				touches[i].position = positions[i];
			}
			if (positions.Length > 0) {
				mousePosition = positions[0];
			}
		}
	}

	/// <summary>
	/// Saved in PlayerPrefs.txt in the working directory, one "key, type, value" line each, tab separated.
	/// </summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		internal static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(FileName)) {
						foreach (string line in File.ReadAllLines(FileName)) {
							string[] parts = line.Split('\t');
							values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key) {
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values) {
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
			}
			File.WriteAllLines(FileName, lines);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>
		/// The file Resources/path.* under the working directory, as a texture of that name.
		/// </summary>
		public static Object Load(string path) {
			string file = Path.Combine("Resources", path);
			string dir = Path.GetDirectoryName(file);
			if (Directory.Exists(dir) && Directory.GetFiles(dir, Path.GetFileName(file) + ".*").Length > 0) {
				return new Texture(path);
			}
			return null;
		}
	}
}
