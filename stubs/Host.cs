// Stand-in for the Unity engine's player loop: the host-facing side of the UnityEngine stand-in.
// The example program and the tests register scenes and prefabs, set a frame's input and run
// frames here; nothing else in stubs/ is meant for the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();
		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal static string pendingScene;
		static int frame;

		/// <summary>Each scene's builder: it creates the scene's objects and wires their fields.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		/// <summary>The labels that OnGUI drew in the last frame.</summary>
		public static readonly List<string> labels = new List<string> ();
		/// <summary>The OnGUI button that the player presses in the next frame.</summary>
		public static string pressedButton;
		public static string scene;

		/// <summary>The scene's active objects, in the order they were made.</summary>
		public static IEnumerable<GameObject> Active { get { return objects.Where (o => !o.destroyed && o.activeInHierarchy); } }

		/// <summary>Takes an object out of the scene, as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab (GameObject go)
		{
			objects.Remove (go);
			foreach (Transform child in go.transform)
				Prefab (child.gameObject);
			return go;
		}

		public static void Resource (string name, GameObject go) { resources [name] = Prefab (go); }

		public static void LoadScene (string name)
		{
			foreach (GameObject go in objects) {
				Release (go);
				go.destroyed = true;
			}
			objects.Clear ();
			coroutines.Clear ();
			resources.Clear ();
			scene = name;
			Scenes [name] ();
		}

		/// <summary>A touch for the next frame; a UI element's name selects it, null is empty screen.</summary>
		public static void Tap (string uiElement)
		{
			Input.frameTouches = new[] { new Touch { phase = TouchPhase.Began } };
			if (EventSystem.current != null)
				EventSystem.current.currentSelectedGameObject = uiElement == null ? null : GameObject.Find (uiElement);
		}

		public static void Key (string key) { Input.keys.Add (key); }

		public static void Frames (int count)
		{
			for (int n = 0; n < count; n++)
				Frame ();
		}

		/// <summary>One frame in Unity's order: physics, Update, coroutines, OnGUI, destroys, scene load.</summary>
		public static void Frame ()
		{
			frame++;
			Time.time += Time.deltaTime;
			Physics ();
			List<MonoBehaviour> live = Live ();
			foreach (MonoBehaviour b in live.Where (b => !b.awoken)) {
				b.awoken = true;
				Call (b, "Awake");
			}
			foreach (MonoBehaviour b in live.Where (b => !b.started && b.enabled)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in Live ().Where (b => b.started))
				Call (b, "Update");
			foreach (Coroutine c in coroutines.ToList ())
				if (c.frame < frame && Time.time >= c.resumeAt - 1e-6 && coroutines.Contains (c))
					Step (c);
			labels.Clear ();
			foreach (MonoBehaviour b in Live ())
				Call (b, "OnGUI");
			Input.frameTouches = new Touch[0];
			Input.keys.Clear ();
			pressedButton = null;
			foreach (Object o in toDestroy)
				Remove (o);
			toDestroy.Clear ();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene (name);
			}
		}

		static List<MonoBehaviour> Live ()
		{
			return Active.SelectMany (o => o.components.OfType<MonoBehaviour> ())
				.Where (b => b.enabled && !b.destroyed).ToList ();
		}

		static void Physics ()
		{
			List<Collider2D> triggers = Active.SelectMany (o => o.components.OfType<Collider2D> ())
				.Where (c => c.isTrigger && c.enabled).ToList ();
			foreach (GameObject o in Active.ToList ()) {
				Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
				if (body == null || body.isKinematic)
					continue;
				body.velocity = body.velocity + new Vector2 (0, -9.81f * body.gravityScale * Time.deltaTime);
				o.transform.position = (Vector2)o.transform.position + body.velocity * Time.deltaTime;
				Collider2D own = o.GetComponent<Collider2D> ();
				if (own == null)
					continue;
				foreach (Collider2D t in triggers) {
					if (t.gameObject == o || !own.Overlaps (t))
						body.touching.Remove (t);
					else if (body.touching.Add (t))
						foreach (Component c in o.components.ToList ())
							Call (c, "OnTriggerEnter2D", t);
				}
			}
		}

		internal static void Step (Coroutine c)
		{
			bool more;
			try {
				more = c.owner != null && c.owner.gameObject.activeInHierarchy && c.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			coroutines.Remove (c);
			if (!more)
				return;
			c.frame = frame;
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			coroutines.Add (c);
		}

		/// <summary>Calls a script's method by name, public or not, as the engine does; an exception is printed.</summary>
		internal static void Call (Component target, string method, params object[] args)
		{
			Type type = target.GetType ();
			if (!methods.TryGetValue ((type, method), out MethodInfo m)) {
				m = type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
				methods [(type, method)] = m;
			}
			try {
				m?.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		/// <summary>Prints a script's exception in one line, as the engine's console would.</summary>
		static void Report (Exception e)
		{
			MethodBase at = e.TargetSite;
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + (at == null ? "" : " (in " + at.DeclaringType.Name + "." + at.Name + ")"));
		}

		/// <summary>Calls OnDestroy on each script of an object that has woken, as the engine does.</summary>
		static void Release (GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().Where (b => b.awoken && !b.destroyed).ToList ())
				Call (b, "OnDestroy");
		}

		static void Remove (Object o)
		{
			o.destroyed = true;
			if (o is Component c) {
				c.gameObject.components.Remove (c);
				return;
			}
			GameObject go = (GameObject)o;
			Release (go);
			objects.Remove (go);
			foreach (Component part in go.components)
				part.destroyed = true;
			foreach (Transform child in go.transform)
				Remove (child.gameObject);
		}
	}
}
