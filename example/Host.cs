// The start: plays the Unity player's part. Loads scene 0, runs frames, and takes one command a line:
//   Type.Method [arg]   what a button, a slider's event, a trigger or the FPS asset would call (arg: a number or an object's name)
//   set Object field value   moves a slider, or sets a field such as the player's hitPoints or a gun's ammo
//   key Escape          the key released for one frame
//   wait S              S seconds of game time, in frames
// After each command it prints what changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands are run and diffed here, so a test can drive the game the same way the console does.
/// </summary>
public static class Host {
	/// <summary>
	/// 1/32 is exact in binary, so frame counts and game time add up without drift: "wait 2" is
	/// exactly 64 frames.
	/// </summary>
	public const float Step = 1f / 32;

	static void Main() {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Do(line);
		}
	}

	public static void Start() {
		Application.identifier = "com.fps.commando.shooter";
		Engine.build = Scenes.Build;
		SceneManager.LoadScene(0);
		// LoadScene only marks the load, so this frame builds scene 0 and prints its first state.
		Do("");
	}

	public static GameObject Find(string name) {
		return Engine.objects.FirstOrDefault(g => g.name == name);
	}

	public static void Do(string line) {
		Dictionary<string, string> before = State();
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every command, even one that fails, runs at least one frame, so a load it asks for takes
		// place.
		int frames = 1;
		try {
			if (w.Length == 0) {
			}
			else if (w[0] == "wait") {
				// "wait 1.9" gives 1.9 / (1/32) = 60.8, rounded up to 61 frames, which is 1.90625
				// s.
				frames = (int)Math.Ceiling((float)Parse(w[1], typeof(float)) / Step);
			}
			else if (w[0] == "key") {
				Engine.keyUp = Enum.Parse<KeyCode>(w[1]);
			}
			else if (w[0] == "set") {
				// This is the first component with a public field of that name; a field missing on
				// every component throws, and the error is printed below.
				Component c = Find(w[1]).components.First(x => x.GetType().GetField(w[2]) != null);
				FieldInfo f = c.GetType().GetField(w[2]);
				f.SetValue(c, Parse(w[3], f.FieldType));
			}
			else {
				Call(w[0], w.ElementAtOrDefault(1));
			}
		}
		catch (Exception e) {
			// Invoke wraps the method's own exception, so the inner message is the one shown.
			Console.WriteLine("cannot do '" + line + "': " + (e.InnerException ?? e).Message);
		}
		for (int i = 0; i < frames; i++) {
			int loads = Engine.loads;
			Engine.Frame(Step);
			if (Engine.loads != loads) {
				Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + " loaded");
				before = State();
				// The load happens at the end of frame i, so frame i + 1 must still run for the
				// new scene's Awake and Start.
				frames = Math.Max(frames, i + 2);
			}
		}
		Dictionary<string, string> after = State();
		// Only the object's own name is reported as removed, not each of its detail keys.
		foreach (string k in before.Keys.Except(after.Keys).Where(k => !k.Contains(' '))) {
			Console.WriteLine(k + " removed");
		}
		foreach (KeyValuePair<string, string> p in after.Where(p => !before.TryGetValue(p.Key, out string v) || v != p.Value)) {
			Console.WriteLine(p.Key + ": " + p.Value);
		}
	}

	static object Parse(string text, Type type) {
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Call(string what, string arg) {
		string[] p = what.Split('.');
		Type type = typeof(LevelManager).Assembly.GetType(p[0]);
		// This takes the first component of that type in the scene, even on a hidden object.
		Component c = type == null ? null : Engine.objects.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		// Private methods can be called too.
		MethodInfo m = p.Length < 2 || c == null ? null : type.GetMethod(p[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) {
			Console.WriteLine("no " + what + " in this scene");
			return;
		}
		Type t = m.GetParameters().Select(x => x.ParameterType).FirstOrDefault();
		// A GameObject argument is found by name. A component argument is the first of that type
		// on the named object. Anything else is parsed. Only methods with zero or one parameter
		// can be called.
		object a = t == null ? null : t == typeof(GameObject) ? Find(arg) : t.IsSubclassOf(typeof(Component)) ? Find(arg).components.First(t.IsInstanceOfType) : Parse(arg, t);
		m.Invoke(c, t == null ? null : new[] { a });
	}

	// What the player sees and hears: each object shown or hidden and its position, each text, slider value, sound and button's usable state.
	static Dictionary<string, string> State() {
		Dictionary<string, string> s = new Dictionary<string, string>();
		foreach (GameObject g in Engine.objects) {
			// Objects with the same name share these keys, so the later one in the list wins.
			s[g.name] = g.activeSelf ? "shown" : "hidden";
			s[g.name + " position"] = g.transform.position.ToString();
			if (g.GetComponent<Text>() is Text t) {
				s[g.name + " text"] = t.text;
			}
			if (g.GetComponent<Slider>() is Slider sl) {
				s[g.name + " value"] = sl.value.ToString(CultureInfo.InvariantCulture);
			}
			if (g.GetComponent<AudioSource>() is AudioSource a) {
				s[g.name + " playing"] = a.isPlaying.ToString();
			}
			if (g.GetComponent<Button>() is Button b) {
				s[g.name + " usable"] = b.interactable.ToString();
			}
		}
		return s;
	}
}
