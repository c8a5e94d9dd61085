// Stand-in for the Unity engine, not Unity itself: only the members the game's scripts call,
// plus Engine, the frame step and scene load that the host (example/) drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null and tests false.
		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static bool operator ==(Object a, Object b) {
			return a ? ReferenceEquals(a, b) : !b;
		}
		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}
		public override bool Equals(object o) {
			return o is Object b && this == b;
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		public static void Destroy(Object obj, float t = 0) {
			// Only a GameObject can be destroyed here, because the cast to GameObject fails for a
			// component; Unity also destroys single components.
			Engine.Add(obj, null, t, 0, () => Engine.Kill((GameObject)obj));
		}
	}

	public class GameObject : Object {
		public List<Component> components = new List<Component>();
		public string tag;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public void SetActive(bool value) {
			// Only the flag is set: OnEnable and OnDisable are not called, and the Update pass
			// checks each object's own flag without its parents', unlike Unity's
			// activeInHierarchy.
			activeSelf = value;
		}
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this, name = name };
			components.Add(c);
			return c;
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string method, float time) {
			InvokeRepeating(method, time, 0);
		}
		public void InvokeRepeating(string method, float time, float repeatRate) {
			Engine.Add(this, method, time, repeatRate, () => Engine.Call(this, method));
		}
		public void CancelInvoke(string method) {
			Engine.timers.RemoveAll(t => t.owner == this && t.name == method);
		}
		public static void print(object message) {
			Console.WriteLine(message);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public override string ToString() {
			// Prints the raw floats in the current culture, unlike Unity, which rounds each to a
			// fixed number of decimals.
			return "(" + x + ", " + y + ", " + z + ")";
		}
		public static Vector3 operator *(Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return a + b * -1;
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain world position that does not follow the parent, unlike Unity, where a child
		/// moves with its parent.
		/// </summary>
		public Vector3 position, forward;
		public Transform parent;
		public Transform root { get { return parent ? parent.root : this; } }
		public void LookAt(Transform target) {
			// Forward is the raw difference, not rotated or normalized, unlike Unity; a target 10
			// units away on x gives a forward.x of 10.
			forward = target.position - position;
		}
		public void Translate(Vector3 translation) {
			// Adds in world space, unlike Unity's default of Space.Self.
			position = position + translation;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() {
			// isPlaying stays true with no clip and never ends, unlike Unity.
			isPlaying = true;
		}
	}

	public class Collider : Component {
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyUp(KeyCode key) {
			return Engine.keyUp == key;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static string identifier;
		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}
		public static void Quit() {
			Engine.quit = true;
		}
	}

	// Kept in a file in the working directory, so that the saves survive a restart.
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		static string Get(string key, string missing) {
			return prefs.TryGetValue(key, out string v) ? v : missing;
		}
		static void Set(string key, IFormattable value) {
			SetString(key, value.ToString(null, CultureInfo.InvariantCulture));
		}
		public static int GetInt(string key) {
			return int.Parse(Get(key, "0"));
		}
		public static float GetFloat(string key) {
			return float.Parse(Get(key, "0"), CultureInfo.InvariantCulture);
		}
		public static string GetString(string key) {
			return Get(key, "");
		}
		public static void SetInt(string key, int value) {
			Set(key, value);
		}
		public static void SetFloat(string key, float value) {
			Set(key, value);
		}
		public static void SetString(string key, string value) {
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
		public static void DeleteAll() {
			prefs.Clear();
			File.Delete(file);
		}
	}

	// The host's side: the scene's objects, the frame step, Invoke timers and scene loads.
	public static class Engine {
		public class Timer {
			public double due;
			public float rate;
			public Object owner;
			public string name;
			public Action act;
		}
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Timer> timers = new List<Timer>();
		public static Action<int> build;
		public static int scene, loads;
		public static int? loading;
		public static KeyCode? keyUp;
		public static bool quit;
		static double now;

		internal static void Add(Object owner, string name, float time, float rate, Action act) {
			timers.Add(new Timer { due = now + time, rate = rate, owner = owner, name = name, act = act });
		}
		internal static void Call(MonoBehaviour b, string method) {
			try {
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException);
			}
		}
		internal static void Kill(GameObject g) {
			foreach (GameObject o in objects.Where(o => Under(o.transform, g.transform)).ToList()) {
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
		}
		static bool Under(Transform t, Transform p) {
			return t != null && (t == p || Under(t.parent, p));
		}
		static void Pass(string method, Func<MonoBehaviour, bool> first) {
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) {
				if (b && b.enabled && b.gameObject.activeSelf && first(b)) {
					Call(b, method);
				}
			}
		}

		// One frame: Awake and Start of what is new, Update, then the timers due in game time.
		public static void Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			Pass("Awake", b => !b.awoken && (b.awoken = true));
			Pass("Start", b => !b.started && (b.started = true));
			Pass("Update", b => b.started);
			foreach (Timer t in timers.Where(t => t.due <= now).ToList()) {
				if (!timers.Contains(t) || !t.owner) {
					continue;
				}
				if (t.rate > 0) {
					t.due += t.rate;
				}
				else {
					timers.Remove(t);
				}
				t.act();
			}
			keyUp = null;
			if (loading != null) {
				Load(loading.Value);
			}
		}

		// Every object of the current scene is destroyed and the host builds the scene of that index.
		public static void Load(int index) {
			objects.ToList().ForEach(Kill);
			timers.Clear();
			loading = null;
			scene = index;
			loads++;
			build(index);
		}
	}
}
