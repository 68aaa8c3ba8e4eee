// Stand-in for the Unity engine: the frame loop, physics, scene loading, input, time and GUI that the scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public static List<GameObject> objects = new List<GameObject> ();
	public static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
	public static bool quit;
	internal static string next;
	const float step = 0.02f;
	static float pending;
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
	static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

	public static void Load (string scene) {
		objects.RemoveAll (o => !o.kept);
		GUI.labels.Clear ();
		next = null;
		pending = 0;
		Application.loadedLevelName = scene;
		scenes[scene] ();
	}

	public static void Frame () {
		List<MonoBehaviour> fresh = Behaviours ().Where (b => started.Add (b)).ToList ();
		fresh.ForEach (b => Send (b, "Awake"));
		fresh.ForEach (b => Send (b, "Start"));
		for (pending += Time.deltaTime; pending >= step; pending -= step) {
			SendAll ("FixedUpdate");
			Physics ();
		}
		SendAll ("Update");
		GUI.labels.Clear ();
		SendAll ("OnGUI");
		Input.last = new HashSet<KeyCode> (Input.keys);
		if (next != null)
			Load (next);
	}

	static List<MonoBehaviour> Behaviours () {
		return objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
	}

	static void SendAll (string message) {
		foreach (MonoBehaviour b in Behaviours ())
			if (b.gameObject.activeSelf && started.Contains (b))
				Send (b, message);
	}

	static void Send (MonoBehaviour b, string message, params object[] args) {
		MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m != null)
			m.Invoke (b, args);
	}

	static void Physics () {
		float dt = step;
		List<Collider2D> cols = objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<Collider2D> ()).ToList ();
		foreach (Rigidbody2D r in objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<Rigidbody2D> ()).ToList ()) {
			r.velocity = new Vector2 (r.velocity.x + r.force.x / r.mass * dt, r.velocity.y + (r.force.y / r.mass - 9.81f) * dt);
			r.force = new Vector2 (0, 0);
			Vector3 p = r.transform.position;
			p = r.transform.position = new Vector3 (p.x + r.velocity.x * dt, p.y + r.velocity.y * dt, p.z);
			Collider2D c = r.GetComponent<Collider2D> ();
			foreach (Collider2D s in cols)
				if (c != null && s != c && !s.isTrigger && c.Touches (s) && p.y > s.transform.position.y) {
					r.transform.position = new Vector3 (p.x, s.transform.position.y + (s.size.y + c.size.y) / 2, p.z);
					r.velocity = new Vector2 (r.velocity.x, 0);
				}
		}
		HashSet<(Collider2D, Collider2D)> before = touching;
		touching = new HashSet<(Collider2D, Collider2D)> ();
		for (int i = 0; i < cols.Count; i++)
			for (int j = i + 1; j < cols.Count; j++) {
				Collider2D a = cols[i], b = cols[j];
				if ((a.isTrigger || b.isTrigger) && (a.rigidbody2D != null || b.rigidbody2D != null) && a.Touches (b) && touching.Add ((a, b)) && !before.Contains ((a, b))) {
					Enter (a, b);
					Enter (b, a);
				}
			}
	}

	static void Enter (Collider2D a, Collider2D other) {
		foreach (MonoBehaviour b in a.gameObject.components.OfType<MonoBehaviour> ().ToList ())
			Send (b, "OnTriggerEnter2D", other);
	}
}

public static class Application {
	public static string loadedLevelName;
	public static void LoadLevel (string name) { Engine.next = name; }
	public static void Quit () { Engine.quit = true; }
}

public static class Input {
	public static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
	internal static HashSet<KeyCode> last = new HashSet<KeyCode> ();
	public static Vector3 mousePosition;
	public static bool GetKey (KeyCode key) { return keys.Contains (key); }
	/// <summary>
	/// Names parse as KeyCode members, ignoring case, so "w" or "escape" work, but Unity key names
	/// such as "up", which Unity accepts, throw here.
	/// </summary>
	public static bool GetKey (string name) { return GetKey (Enum.Parse<KeyCode> (name, true)); }
	public static bool GetKeyDown (KeyCode key) { return keys.Contains (key) && !last.Contains (key); }
	public static bool GetMouseButtonDown (int button) { return GetKeyDown (KeyCode.Mouse0 + button); }
}

public static class Time {
	/// <summary>
	/// Every frame lasts exactly 1/60 s here, whereas Unity's deltaTime is the measured length of
	/// the previous frame.
	/// </summary>
	public static float deltaTime = 1f / 60;
}

public static class Random {
	static System.Random generator = new System.Random ();
	public static int seed { set { generator = new System.Random (value); } }
	public static float value { get { return (float)generator.NextDouble (); } }
}

public static class GUI {
	public static GUISkin skin;
	public static List<string> labels = new List<string> ();
	/// <summary>
	/// Nothing is drawn here, unlike Unity; the text is only recorded so it can be read back.
	/// </summary>
	public static void Label (Rect position, string text) { labels.Add (text); }
}
}
