// Stand-in for the Unity engine: the objects, components and values that the scripts use, each doing its plain work.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public static Object Instantiate (Object original) {
		// Only a GameObject can be cloned here, whereas Unity also clones components; fields are
		// copied shallowly, so the clone keeps the original's parent, whereas Unity puts it at the
		// root.
		GameObject model = (GameObject)original, copy = new GameObject (model.name + "(Clone)");
		copy.tag = model.tag;
		copy.activeSelf = model.activeSelf;
		copy.components.Clear ();
		foreach (Component c in model.components) {
			Component n = (Component)c.MemberwiseClone ();
			n.gameObject = copy;
			copy.components.Add (n);
		}
		return copy;
	}

	public static void DontDestroyOnLoad (Object target) {
		Component c = target as Component;
		(c != null ? c.gameObject : (GameObject)target).kept = true;
	}
}

public class GameObject : Object {
	public string name;
	public string tag = "Untagged";
	public bool activeSelf { get; internal set; } = true;
	internal bool kept;
	internal List<Component> components = new List<Component> ();

	public GameObject (string name) {
		this.name = name;
		AddComponent<Transform> ();
		Engine.objects.Add (this);
	}

	public Transform transform { get { return GetComponent<Transform> (); } }

	public T AddComponent<T> () where T : Component, new() {
		T c = new T ();
		c.gameObject = this;
		components.Add (c);
		return c;
	}

	public T GetComponent<T> () where T : Component {
		return components.OfType<T> ().FirstOrDefault ();
	}

	/// <summary>
	/// Only the flag flips here; Unity also sends OnEnable or OnDisable.
	/// </summary>
	public void SetActive (bool value) { activeSelf = value; }
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
}

public class MonoBehaviour : Component { }

public class Transform : Component {
	Vector3 offset;
	Transform parentTransform;

	public Vector3 position {
		get { return parentTransform == null ? offset : parentTransform.position + offset; }
		set { offset = parentTransform == null ? value : value - parentTransform.position; }
	}

	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			parentTransform = value;
			position = p;
		}
	}
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float mass = 1;
	internal Vector2 force;
	public void AddForce (Vector2 f) { force = new Vector2 (force.x + f.x, force.y + f.y); }
}

public class Collider2D : Component {
	public Vector2 size = new Vector2 (1, 1);
	public bool isTrigger;

	internal bool Touches (Collider2D o) {
		Vector3 a = transform.position, b = o.transform.position;
		return Math.Abs (a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs (a.y - b.y) < (size.y + o.size.y) / 2;
	}
}

public class Animator : Component {
	Dictionary<string, int> integers = new Dictionary<string, int> ();
	public void SetInteger (string name, int value) { integers[name] = value; }
	public int GetInteger (string name) { int v; integers.TryGetValue (name, out v); return v; }
}

public class AudioSource : Component {
	public bool isPlaying { get; private set; }
	/// <summary>
	/// Nothing plays, and isPlaying stays true until Stop, whereas in Unity it turns false once the
	/// clip ends.
	/// </summary>
	public void Play () { isPlaying = true; }
	public void Stop () { isPlaying = false; }
}

public class GUIText : Component {
	public string text;
}

public class Camera : Component {
	public float orthographicSize = 5;

	public static Camera main {
		get {
			GameObject o = Engine.objects.FirstOrDefault (g => g.activeSelf && g.tag == "MainCamera");
			return o == null ? null : o.GetComponent<Camera> ();
		}
	}

	// Orthographic, on an 800x600 screen; the point keeps the camera's z.
	public Vector3 ScreenToWorldPoint (Vector3 p) {
		Vector3 c = transform.position;
		return new Vector3 (c.x + (2 * p.x - 800) * orthographicSize / 600, c.y + (2 * p.y - 600) * orthographicSize / 600, c.z);
	}
}

public class GUISkin : Object { }

public struct Vector2 {
	public float x, y;
	public Vector2 (float x, float y) { this.x = x; this.y = y; }
	public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y) : this (x, y, 0) { }
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
}

public struct Rect {
	public float x, y, width, height;
	public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public enum KeyCode { W, S, UpArrow, DownArrow, RightArrow, Space, Escape, Mouse0 }
}
