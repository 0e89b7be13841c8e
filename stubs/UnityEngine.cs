// Stand-in for the Unity engine: objects, components and the frame loop, with only the members
// that src/ and these stubs call. Engine.Frame plays one frame in Unity's order for a host.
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

		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		// Copies a GameObject with its components and children. Fields that point into the copied
		// tree are pointed at the copies, as Unity does.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			// Only a GameObject can be copied: any other Object makes this cast throw, whereas
			// Unity also clones a component along with its object.
			GameObject copy = Copy ((GameObject)original, map);
			foreach (Object o in map.Values.Where (v => v is Component && !(v is Transform)))
				for (Type t = o.GetType (); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (o) is Object v && map.ContainsKey (v))
							f.SetValue (o, map [v]);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy (GameObject source, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, unlike Unity, which appends "(Clone)".
			GameObject go = new GameObject (source.name);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			go.transform.position = source.transform.position;
			go.transform.rotation = source.transform.rotation;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components.Where (c => !(c is Transform)))
				map [c] = go.Attach (c.Clone ());
			foreach (Transform child in source.transform)
				Copy (child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t)
		{
			Engine.destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
		}

		public static T[] FindObjectsOfType<T> () where T : Component
		{
			// Components on inactive objects are included, unlike Unity's FindObjectsOfType, which
			// leaves out inactive objects.
			return Engine.scene.ToArray ().SelectMany (g => g.components.OfType<T> ()).Where (c => c).ToArray ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			Engine.scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		internal bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = value;
			// Only this object's awake behaviours are told, and Awake waits for the next
			// Engine.Frame, unlike Unity, which also notifies active children and wakes new
			// components at once.
			foreach (Behaviour b in components.OfType<Behaviour> ().Where (b => b.awake && b.enabled))
				b.Send (value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			// Unity serializes public arrays, so a component never sees one as null.
			foreach (FieldInfo f in typeof(T).GetFields (BindingFlags.Instance | BindingFlags.Public).Where (f => f.FieldType.IsArray && f.GetValue (c) == null))
				f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
			// Awake and OnEnable wait for the next Engine.Frame, unlike Unity, where AddComponent
			// on an active object runs them before returning.
			return (T)Attach (c);
		}

		internal Component Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
			Engine.pending.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault (c => c);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.scene.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awake, started;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Clone ()
		{
			Component c = (Component)MemberwiseClone ();
			c.awake = c.started = false;
			return c;
		}

		// Calls a message method such as Update by name, as Unity does. An exception is printed and
		// the frame goes on, as in Unity.
		internal void Send (string method)
		{
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke (this, null);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on == value)
					return;
				on = value;
				if (awake && gameObject.activeInHierarchy)
					Send (value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke (string methodName, float time)
		{
			Engine.calls.Add (new Engine.Call { owner = this, method = methodName, due = Time.time + time, frame = Engine.frameCount });
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.calls.Add (new Engine.Call { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate, frame = Engine.frameCount });
		}

		public void CancelInvoke (string methodName)
		{
			Engine.calls.RemoveAll (c => c.owner == this && c.method == methodName);
		}

		// Runs the routine to its first yield; the loop resumes it later.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (new Engine.Call { owner = this, routine = routine });
		}

		public static void print (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class Transform : Component, IEnumerable
	{
		Vector3 localOrigin;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// A plain field: setting it turns no children, unlike Unity, where children rotate with
		/// their parent.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		// Children move with their parent.
		public Vector3 position {
			get { return localOrigin; }
			set {
				Vector3 delta = value - localOrigin;
				localOrigin = value;
				foreach (Transform child in children)
					child.position += delta;
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform Find (string name)
		{
			// Only direct children match by name, unlike Unity, where Find also takes a path such
			// as "a/b".
			return children.Find (c => c.name == name);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	// The loop a host calls to play frames, in Unity's order.
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
			public int frame;
		}

		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<Component> pending = new List<Component> ();
		internal static List<Call> calls = new List<Call> ();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		internal static int frameCount;

		// Plays one frame; returns the scene that a LoadLevel asked for, once the old one is gone.
		public static string Frame (float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (Component c in pending.ToArray ().Where (c => c.gameObject.activeInHierarchy)) {
				pending.Remove (c);
				c.awake = true;
				c.Send ("Awake");
				if (c is Behaviour b && b.enabled)
					c.Send ("OnEnable");
			}
			foreach (Behaviour b in Live ().Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			foreach (Behaviour b in Live ())
				b.Send ("Update");
			foreach (Call call in calls.ToArray ())
				if (calls.Contains (call) && call.due <= Time.time && call.frame <= frameCount)
					Run (call);
			GUI.drawn.Clear ();
			GUI.color = new Color (1, 1, 1, 1);
			foreach (Behaviour b in Live ())
				b.Send ("OnGUI");
			GUI.tap = null;
			Input.key = KeyCode.None;
			foreach (var d in destroys.ToArray ().Where (d => d.Value <= Time.time)) {
				destroys.Remove (d);
				Kill (d.Key);
			}
			string level = Application.requested;
			if (level != null) {
				Application.requested = null;
				Clear ();
				Application.loadedLevel = Array.IndexOf (Application.levels, level);
			}
			return level;
		}

		public static void PressKey (KeyCode key)
		{
			Input.key = key;
		}

		// A screen point in GUI coordinates, from the top left.
		public static void Tap (Vector3 point)
		{
			GUI.tap = point;
		}

		// Takes a built object out of the scene, as an asset to instantiate.
		public static GameObject Prefab (GameObject go)
		{
			scene.Remove (go);
			pending.RemoveAll (c => c.gameObject == go);
			foreach (Transform child in go.transform)
				Prefab (child.gameObject);
			return go;
		}

		// Destroys every object of the scene.
		public static void Clear ()
		{
			foreach (GameObject go in scene.ToArray ())
				Kill (go);
			pending.Clear ();
			calls.Clear ();
			destroys.Clear ();
		}

		static IEnumerable<Behaviour> Live ()
		{
			return scene.ToArray ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<Behaviour> ())
				.Where (b => b.awake && b.enabled && !b.destroyed).ToArray ();
		}

		static void Run (Call call)
		{
			if (call.owner.destroyed) {
				calls.Remove (call);
			} else if (call.routine != null) {
				calls.Remove (call);
				Resume (call);
			} else {
				if (call.repeat > 0)
					call.due += call.repeat;
				else
					calls.Remove (call);
				call.owner.Send (call.method);
			}
		}

		// WaitForSeconds waits that much game time; any other value one frame.
		internal static void Resume (Call call)
		{
			if (!call.routine.MoveNext ())
				return;
			call.frame = frameCount + 1;
			call.due = Time.time + (call.routine.Current is WaitForSeconds w ? w.seconds : 0);
			calls.Add (call);
		}

		static void Kill (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null) {
				// A destroyed component gets no OnDisable or OnDestroy and stays in its object's
				// list, unlike Unity, which calls them and removes it.
				obj.destroyed = true;
				return;
			}
			foreach (Transform child in go.transform)
				Kill (child.gameObject);
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.Where (c => c.awake)) {
				if (c is Behaviour b && b.enabled && active)
					c.Send ("OnDisable");
				c.Send ("OnDestroy");
			}
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			scene.Remove (go);
			pending.RemoveAll (c => c.gameObject == go);
			calls.RemoveAll (c => c.owner.gameObject == go);
		}
	}
}
