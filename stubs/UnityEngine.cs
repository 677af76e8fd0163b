// Stand-in for the Unity 4 engine (UnityEngine.dll), which is not on these machines: only the members
// that this project calls, each doing its plain work in one static world of objects. Host, at the end,
// is not Unity's: it is the player's side (scenes, frames, input) that example/ drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Active objects only, as in Unity.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Removal happens at once here, so the object tests null on the next line; Unity defers
		/// Destroy until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				go.transform.parent = null;
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				GameObject.all.Remove(go);
			} else if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
			obj.destroyed = true;
		}

		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public int layer;
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			all.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>Active objects only, as in Unity.</summary>
		public static GameObject Find(string name)
		{
			return all.Find(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Awake runs at once, as in Unity for an active object.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is MonoBehaviour) Host.Call((MonoBehaviour)(Component)c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>This object first, then its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T) found.Add((T)c);
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Host.Resume(this, routine); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Transform parent {
			get { return _parent; }
			// Setting parent keeps localPosition and localScale as they were, so the world
			// position can change; Unity's parent setter keeps the world position instead.
			set {
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		/// <summary>World position through the parents' scales; there is no rotation.</summary>
		public Vector3 position {
			get {
				if (_parent == null) return localPosition;
				Vector3 p = _parent.position, s = _parent.lossyScale;
				return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
			}
		}

		public Vector3 lossyScale {
			get {
				if (_parent == null) return localScale;
				Vector3 s = _parent.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(.5f, .5f, .5f, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, .92f, .016f, 1); } }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.click ?? new Vector3(); } }
		/// <summary>
		/// The button number is ignored, so any button reads as down on a click frame; Unity tells
		/// the buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return Host.click != null; }
		public static bool GetKeyDown(KeyCode key) { return Host.key == key; }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { Host.quit = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 in this stub; Unity reports the real screen's size.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
	}

	public class TextAsset : Object { public string text; }

	public class AudioClip : Object { }

	public static class Resources
	{
		/// <summary>A file under Resources/ beside the assembly: .txt gives a TextAsset, .wav an AudioClip.</summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
			if (File.Exists(file + ".wav")) return new AudioClip { name = path };
			return null;
		}
	}

	/// <summary>Plays nothing aloud: it records each clip it starts in Host.played.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		/// <summary>
		/// Nothing reads playOnAwake in this stub, so no clip starts on its own when the object
		/// wakes, as it would in Unity.
		/// </summary>
		public bool playOnAwake = true;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip) { if (clip) Host.played.Add(clip.name); }
		public void Play() { PlayOneShot(clip); isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Pause does just what Stop does here; Unity's Pause keeps the play position so that
		/// playback can resume from it.
		/// </summary>
		public void Pause() { isPlaying = false; }
	}

	/// <summary>Kept in PlayerPrefs.txt beside the assembly, a line a key, so that choices last between runs.</summary>
	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, string>();
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file)) {
							int eq = line.IndexOf('=');
							if (eq > 0) prefs[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return prefs;
			}
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return int.TryParse(GetString(key, null), out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Prefs) lines.Add(pair.Key + "=" + pair.Value);
			// The whole file is rewritten on every set; Unity writes PlayerPrefs to disk only on
			// Save or on quitting.
			File.WriteAllLines(file, lines);
		}

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public class UnityException : Exception { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public BoxCollider collider; }

	public class BoxCollider : Component { public Vector3 size; }

	public static class Physics
	{
		/// <summary>Hits the active collider whose box, in world units, holds the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			// The distance is ignored and the first matching collider wins, whatever its z;
			// Unity's Raycast stops at the distance and reports the nearest hit.
			foreach (BoxCollider c in Object.FindObjectsOfType(typeof(BoxCollider))) {
				Vector3 p = c.transform.position, s = c.transform.lossyScale;
				if (Math.Abs(ray.origin.x - p.x) <= c.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= c.size.y * s.y / 2) {
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>An orthographic camera whose world x and y are the screen's pixels.</summary>
	public class Camera : Component
	{
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	/// <summary>Sign-in service stand-in: it keeps the last score reported in Host.reported.</summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Host.reported = board + " " + score;
			// The callback is always told true; Unity's ReportScore can report failure, for
			// example when no user is signed in.
			callback(true);
		}
	}

	/// <summary>
	/// Not Unity's: the player's side of this stand-in. Scenes are builders registered by name; Frame
	/// advances the clock by one step, runs Start once and then Update on the active behaviours, the
	/// coroutines that are due, then a LoadLevel asked for during the frame.
	/// </summary>
	public static class Host
	{
		public const float step = 0.05f;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevel;
		public static Vector3? click;
		public static KeyCode? key;
		public static bool quit;
		public static List<string> played = new List<string>();
		public static string reported;
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float due;
		}

		/// <summary>Destroys every object that DontDestroyOnLoad did not keep, then builds the scene.</summary>
		public static void LoadLevel(string name)
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (!go.kept && go.transform.parent == null) Object.Destroy(go);
			loadedLevel = name;
			scenes[name]();
		}

		public static void Frame()
		{
			Time.time += step;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour))) behaviours.Add((MonoBehaviour)o);
			foreach (MonoBehaviour b in behaviours)
				if (!b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in behaviours)
				if (b && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (Time.time >= r.due) { routines.Remove(r); Resume(r.owner, r.body); }
			click = null;
			key = null;
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, body = routine, due = Time.time + (wait != null ? wait.seconds : 0) });
		}

		/// <summary>Calls a behaviour's own Awake, Start or Update, private ones included.</summary>
		internal static void Call(MonoBehaviour b, string method)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					m.Invoke(b, null);
					return;
				}
			}
		}
	}
}
