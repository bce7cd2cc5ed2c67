// Stand-in for the Unity engine (UnityEngine): objects, components, the scene hierarchy and the frame loop
// that calls the scripts' Awake, OnEnable, Start, FixedUpdate, Update, OnDisable and OnDestroy by name, runs
// their coroutines and Invoke calls, and loads scenes that the host registers. Not Unity: only the members
// that the game's scripts and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) => !ReferenceEquals (o, null) && !o.destroyed;
		public static bool operator == (Object a, Object b) => a ? ReferenceEquals (a, b) : !b;
		public static bool operator != (Object a, Object b) => !(a == b);

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
		public static T[] FindObjectsOfType<T> () where T : Object => Engine.Live ().SelectMany (g => g.components).OfType<T> ().ToArray ();

		/// <summary>A deep copy into the scene; references into the original point into the copy.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			var copy = (original as GameObject ?? ((Component) original).gameObject).Copy (map);
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object o && map.TryGetValue (o, out var m))
							f.SetValue (c, m);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.active)
				Engine.Enable (copy, true);
			return map[original];
		}

		/// <summary>
		/// Destruction takes effect at once, and the argument is cast to GameObject, so passing a
		/// Component throws here; Unity destroys at the end of the frame, and when given a
		/// component it removes just that component.
		/// </summary>
		public static void Destroy (Object obj) => Engine.Destroy ((GameObject) obj);

		public static void DontDestroyOnLoad (Object target) => Engine.kept.Add (target as GameObject ?? ((Component) target).gameObject);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public Transform transform;

		/// <summary>A new object at the root of the scene; ui gives it a RectTransform.</summary>
		public GameObject (string name, bool ui = false)
		{
			this.name = name;
			transform = AddComponent (ui ? new RectTransform () : new Transform ());
			Engine.roots.Add (this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.Enable (this, value);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new () => AddComponent (new T ());

		T AddComponent<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) => Engine.Live ().FirstOrDefault (g => g.name == name);

		internal GameObject Copy (Dictionary<Object, Object> map)
		{
			var g = new GameObject (name, transform is RectTransform) { active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.rotation = transform.rotation;
			foreach (var c in components.Skip (1)) {
				var k = g.AddComponent (c.Clone ());
				map[c] = k;
				if (k is MonoBehaviour mb)
					mb.awoken = mb.started = false;
			}
			foreach (Transform child in transform)
				child.gameObject.Copy (map).transform.parent = g.transform;
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public T GetComponentInChildren<T> () => GetComponentsInChildren<T> ().FirstOrDefault ();
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) =>
			Engine.Tree (gameObject, includeInactive).SelectMany (g => g.components).OfType<T> ().ToArray ();

		/// <summary>
		/// MemberwiseClone copies every field, private ones too, and only shallowly, so a list ends
		/// up shared by the original and the copy; Unity copies only serialized fields, and it
		/// copies their lists.
		/// </summary>
		internal Component Clone () => (Component) MemberwiseClone ();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
		public void StopAllCoroutines () => Engine.routines.RemoveAll (r => ReferenceEquals (r.owner, this));
		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				if (parentTransform) parentTransform.children.Remove (this); else Engine.roots.Remove (gameObject);
				parentTransform = value;
				if (value) value.children.Add (this); else Engine.roots.Add (gameObject);
			}
		}

		public Vector3 position {
			// The world position is the parent's position plus localPosition, with the parent's
			// rotation and scale ignored, and rotation is held apart from the parent's; Unity
			// composes both.
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}

		public Vector3 eulerAngles {
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value.x, value.y, value.z);
		}

		public void LookAt (Transform target) => rotation = Quaternion.LookRotation (target.position - position, Vector3.up);

		/// <summary>A child by path ("A/B"), inactive ones too.</summary>
		public Transform Find (string name)
		{
			Transform t = this;
			foreach (var part in name.Split ('/'))
				if ((t = t.children.FirstOrDefault (c => c.name == part)) == null)
					return null;
			return t;
		}

		public IEnumerator GetEnumerator () => children.ToList ().GetEnumerator ();
	}

	public class RectTransform : Transform { }

	public class AsyncOperation
	{
		internal string scene;
		public float progress;
		public bool isDone;
	}

	/// <summary>The player loop: the host registers scenes with Application.scenes, calls Start, then Frame.</summary>
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; }

		public static List<GameObject> roots = new List<GameObject> ();
		internal static HashSet<GameObject> kept = new HashSet<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		internal static List<AsyncOperation> operations = new List<AsyncOperation> ();
		internal static int frame;

		/// <summary>Clears everything, kept objects too, and loads the first scene.</summary>
		public static void Start (string scene)
		{
			kept.Clear ();
			routines.Clear ();
			invokes.Clear ();
			operations.Clear ();
			frame = 0;
			Load (scene);
		}

		public static void Frame ()
		{
			frame++;
			var behaviours = Live ().SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var mb in behaviours)
				if (!mb.started && On (mb)) {
					mb.started = true;
					Call (mb, "Start");
				}
			// FixedUpdate runs exactly once a frame, just before Update; Unity runs it zero or
			// more times a frame on its own fixed step.
			foreach (var method in new[] { "FixedUpdate", "Update" })
				foreach (var mb in behaviours)
					if (On (mb))
						Call (mb, method);
			foreach (var r in routines.ToList ())
				if (r.frame < frame && routines.Contains (r))
					Step (r);
			foreach (var i in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (i);
				if (!i.owner.destroyed)
					Call (i.owner, i.method);
			}
			foreach (var op in operations.ToList ())
				if ((op.progress += 0.25f) >= 1) {
					operations.Remove (op);
					op.isDone = true;
					Load (op.scene);
				}
			Input.released = null;
		}

		static void Load (string scene)
		{
			foreach (var g in roots.Except (kept).ToList ())
				Destroy (g);
			Application.loadedLevelName = scene;
			var before = roots.ToList ();
			Application.scenes[scene] ();
			foreach (var g in roots.Except (before).ToList ())
				if (g.active)
					Enable (g, true);
		}

		static bool On (MonoBehaviour mb) => !mb.destroyed && mb.gameObject.activeInHierarchy;

		/// <summary>The object and its active children become active (Awake, OnEnable) or inactive (OnDisable).</summary>
		internal static void Enable (GameObject g, bool on)
		{
			foreach (var mb in g.components.OfType<MonoBehaviour> ().ToList ())
				if (on) {
					if (!mb.awoken) {
						mb.awoken = true;
						Call (mb, "Awake");
					}
					Call (mb, "OnEnable");
				} else if (mb.awoken) {
					Call (mb, "OnDisable");
					mb.StopAllCoroutines ();
				}
			foreach (Transform t in g.transform)
				if (t.gameObject.active)
					Enable (t.gameObject, on);
		}

		internal static void Destroy (GameObject g)
		{
			if (g.activeInHierarchy)
				Enable (g, false);
			foreach (var o in Tree (g, true))
				foreach (var c in o.components.Prepend<Object> (o)) {
					c.destroyed = true;
					if (c is MonoBehaviour mb && mb.awoken)
						Call (mb, "OnDestroy");
				}
			g.transform.parent?.children.Remove (g.transform);
			roots.Remove (g);
			kept.Remove (g);
		}

		public static IEnumerable<GameObject> Tree (GameObject g, bool inactive) =>
			g.transform.children.Where (c => inactive || c.gameObject.active).SelectMany (c => Tree (c.gameObject, inactive)).Prepend (g);

		/// <summary>Every object active in the hierarchy: the loaded scene's and the kept ones.</summary>
		internal static List<GameObject> Live () => roots.Where (g => g.active).SelectMany (g => Tree (g, false)).ToList ();

		static void Call (MonoBehaviour mb, string method)
		{
			var m = mb.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			// A message that returns IEnumerator is called and its enumerator is dropped, so its
			// body never runs; Unity runs such a Start as a coroutine.
			if (m != null)
				Try (() => m.Invoke (mb, null));
		}

		/// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
		internal static void Try (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Debug.Log ((e is TargetInvocationException ? e.InnerException : e).ToString ());
			}
		}

		internal static void Run (MonoBehaviour owner, IEnumerator steps)
		{
			var r = new Routine { owner = owner, steps = steps };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			r.frame = frame;
			bool more = false;
			// The yielded value is never read, so every yield resumes in the next frame; Unity
			// waits on yield instructions such as WaitForSeconds.
			Try (() => more = r.steps.MoveNext ());
			if (!more)
				routines.Remove (r);
		}
	}
}
