// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that src/ calls,
// with a plain frame loop that the host (see Host.cs) drives. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return ReferenceEquals (this, o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static Object Instantiate (Object original)
		{
			GameObject go = original as GameObject;
			// Only GameObjects are copied and any other Object gives null, unlike Unity, which
			// also clones a component (with its object) or an asset.
			return go == null ? null : go.Copy (null);
		}

		public static void Destroy (Object obj)
		{
			if (obj != null)
				Host.toDestroy.Add (obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Host.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, as Unity would call them.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () { return components.Where (c => !c.destroyed).OfType<T> ().FirstOrDefault (); }

		public T AddComponent<T> () where T : Component, new()
		{
			// Awake and Start wait for the next Host.Frame here, while Unity calls Awake during
			// AddComponent on an active object.
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public void SendMessage (string methodName)
		{
			// A method that no component has is skipped silently, whereas Unity by default logs an
			// error for a message without a receiver.
			foreach (Component c in components.ToList ())
				Host.Call (c, methodName);
		}

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.localScale = transform.localScale;
			copy.transform.eulerAngles = transform.eulerAngles;
			if (parent != null)
				copy.transform.parent = parent;
			copy.transform.localPosition = parent == null ? transform.position : transform.localPosition;
			foreach (Component c in components.Skip (1)) {
				Component clone = c.Clone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			foreach (Transform child in transform)
				child.gameObject.Copy (copy.transform);
			return copy;
		}

		/// <summary>
		/// Matches a whole name among active objects; unlike Unity, a path with '/' is not
		/// followed.
		/// </summary>
		public static GameObject Find (string name) { return Host.Active.FirstOrDefault (o => o.name == name); }
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Host.Active.FirstOrDefault (o => o.tag == tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag (tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.Active.Where (o => o.tag == tag).ToArray (); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		internal virtual Component Clone ()
		{
			Component c = (Component)MemberwiseClone ();
			if (c is MonoBehaviour m)
				m.awoken = m.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.Step (c);
			return c;
		}

		public static void print (object message) { Console.WriteLine (message); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent {
			get { return _parent; }
			internal set {
				if (_parent != null)
					_parent.children.Remove (this);
				_parent = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			// Plain sums of local positions: parent rotation and scale are ignored, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Quaternion rotation { get { return new Quaternion { eulerAngles = eulerAngles }; } }

		public void SetParent (Transform p)
		{
			Vector3 world = position;
			parent = p;
			position = world;
		}

		public Transform Find (string n) { return children.FirstOrDefault (c => c.name == n); }
		public Transform GetChild (int index) { return children [index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public override string ToString () { return string.Format ("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32 (byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color (Color32 c) { return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		internal static double time;
		/// <summary>
		/// A fixed 1/60 s scaled by timeScale, not the measured frame time that Unity gives.
		/// </summary>
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] frameTouches = new Touch[0];
		internal static readonly HashSet<string> keys = new HashSet<string> ();
		public static Touch[] touches { get { return frameTouches; } }
		public static int touchCount { get { return frameTouches.Length; } }
		public static Touch GetTouch (int index) { return frameTouches [index]; }
		public static bool GetKeyDown (string name) { return keys.Contains (name); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key) { return prefs.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static void SetInt (string key, int value) { prefs [key] = value; }
		public static string GetString (string key) { return prefs.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetString (string key, string value) { prefs [key] = value; }
		/// <summary>
		/// Nothing is written: prefs last only while the process runs, unlike Unity, which keeps
		/// them between runs.
		/// </summary>
		public static void Save () { }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public static class Resources
	{
		public static Object Load (string path) { return Host.resources.TryGetValue (path, out GameObject o) ? o : null; }
	}

	public static class Application
	{
		public static void LoadLevel (string name)
		{
			Console.WriteLine ("Application.LoadLevel: " + name);
			Host.pendingScene = name;
		}
		/// <summary>
		/// Only prints and the program goes on, whereas a Unity player would close.
		/// </summary>
		public static void Quit () { Console.WriteLine ("Application.Quit"); }
		public static void OpenURL (string url) { Console.WriteLine ("Application.OpenURL: " + url); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 1080, height = 1920;
		public static int sleepTimeout;
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI
	{
		public static void Label (Rect position, string text, GUIStyle style) { Host.labels.Add (text); }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string> ();
		public void AddField (string fieldName, string value) { fields [fieldName] = value; }
		public void AddField (string fieldName, int i) { fields [fieldName] = i.ToString (); }
	}

	/// <summary>The request is answered when it is made, by the score server's stand-in.</summary>
	public class WWW
	{
		public string text = "", error;

		public WWW (string url) : this (url, new WWWForm ()) { }

		public WWW (string url, WWWForm form)
		{
			// No network is used, unlike Unity's WWW, which downloads in the background and must
			// be waited on.
			Console.WriteLine ("WWW: " + url);
			string page = url.Substring (url.LastIndexOf ('/') + 1);
			string answer = ScoreServer.Handle (page, form.fields);
			if (answer == null)
				error = "404 Not Found";
			else
				text = answer;
		}
	}

	public class Animator : Behaviour
	{
		public void Play (string stateName) { }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) { }
	}

	public class SpriteRenderer : Component
	{
		public int sortingOrder;
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height) { }
	}

	public class Sprite : Object
	{
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite (); }
	}

	public class Canvas : Behaviour { }

	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component
	{
		bool kinematic;
		public Vector2 velocity;
		public float mass = 1f, gravityScale = 1f;
		internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D> ();

		/// <summary>A kinematic body does not move, so it keeps no velocity.</summary>
		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = new Vector2 (); }
		}

		public void AddForce (Vector2 force, ForceMode2D mode)
		{
			velocity = velocity + force * (1f / mass);
		}

		internal override Component Clone ()
		{
			Rigidbody2D c = new Rigidbody2D { kinematic = kinematic, mass = mass, gravityScale = gravityScale };
			return c;
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 half { get { return new Vector2 (); } }
		internal virtual float radius2D { get { return 0f; } }

		internal bool Overlaps (Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			float ex = Math.Abs (a.x - b.x) - half.x - other.half.x, ey = Math.Abs (a.y - b.y) - half.y - other.half.y;
			float r = radius2D + other.radius2D;
			return (ex < 0 && ey < 0) || Math.Max (ex, 0) * Math.Max (ex, 0) + Math.Max (ey, 0) * Math.Max (ey, 0) < r * r;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		internal override Vector2 half { get { return size * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override float radius2D { get { return radius; } }
	}
}
