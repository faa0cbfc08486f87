// Stand-in for the Unity engine's objects and player loop, not the engine: only what the game's
// scripts call. There is no hierarchy: a Transform's local values are its world values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static void Destroy (Object o) { PlayerLoop.doomed.Add(o); }

		/// <summary>
		/// Only GameObjects are accepted; Unity also takes a component and keeps its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { PlayerLoop.kept.Add((GameObject)o); }

		/// <summary>
		/// Each component is copied field by field, so references to other objects still point at
		/// the source's, and the copy is active; Unity remaps references inside the copy and keeps
		/// the source's active state.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components) copy.Attach((Component)c.MemberwiseClone());
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject (string name)
		{
			this.name = name;
			PlayerLoop.scene.Add(this);
			AddComponent<Transform>();
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) { active = value; }

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		internal void Attach (Component component)
		{
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour) ((MonoBehaviour)component).started = false;
			component.Call("Awake");
		}

		public void SendMessageUpwards (string methodName)
		{
			Component[] receivers = components.Where(c => c.Method(methodName) != null).ToArray();
			foreach (Component c in receivers) c.Call(methodName);
			if (receivers.Length == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		/// <summary>
		/// A tag that is not defined gives an empty array here; Unity throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return PlayerLoop.scene.Where(g => g.active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		public void SendMessageUpwards (string methodName) { gameObject.SendMessageUpwards(methodName); }

		internal MethodInfo Method (string name)
		{
			return GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal object Call (string name, object arg = null)
		{
			MethodInfo m = Method(name);
			if (m == null) return null;
			ParameterInfo[] p = m.GetParameters();
			return m.Invoke(this, p.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, p[0].ParameterType) : arg });
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print (object message) { Debug.Log(message); }

		public void StartCoroutine (IEnumerator routine) { PlayerLoop.Run(this, routine); }

		public void StartCoroutine (string methodName, object value) { StartCoroutine((IEnumerator)Call(methodName, value)); }
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		public Vector3 TransformDirection (Vector3 direction) { return rotation * direction; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The engine's player loop, which the host runs one frame at a time after setting that
	/// frame's Input; levels maps each level index to the host's builder of that scene.
	/// </summary>
	public static class PlayerLoop
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float resume; }

		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static List<GameObject> scene = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static int levelToLoad = -1;
		static List<Routine> routines = new List<Routine>();
		static float fixedTime;

		internal static T[] Active<T> ()
		{
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			Time.frameCount++;
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
				if (b.enabled && !b.started) { b.started = true; b.Call("Start"); }
			for (fixedTime += deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f) Send("FixedUpdate");
			Send("Update");
			foreach (Routine r in routines.ToArray())
				if (r.frame < Time.frameCount && Time.time >= r.resume && !r.owner.destroyed) { routines.Remove(r); Run(r.owner, r.body); }
			Send("LateUpdate");
			Collider[] colliders = Active<Collider>();
			// Only the trigger's own scripts get OnTriggerEnter, with no Rigidbody needed and no
			// OnTriggerExit; Unity sends it to both objects and needs a Rigidbody on one of them.
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider other in colliders.Where(c => c != trigger))
				{
					if (!trigger.Overlaps(other)) trigger.inside.Remove(other);
					else if (trigger.inside.Add(other))
						foreach (MonoBehaviour b in trigger.gameObject.components.OfType<MonoBehaviour>().ToArray()) b.Call("OnTriggerEnter", other);
				}
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				doomed.AddRange(scene.Except(kept));
				Sweep();
				Time.timeSinceLevelLoad = 0;
				levels[level]();
			}
			Sweep();
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour>())
				if (b.started && b.enabled && b.gameObject.activeSelf && !b.destroyed) b.Call(message);
		}

		internal static void Run (MonoBehaviour owner, IEnumerator body)
		{
			if (!body.MoveNext()) return;
			WaitForSeconds wait = body.Current as WaitForSeconds;
			routines.Add(new Routine { owner = owner, body = body, frame = Time.frameCount, resume = Time.time + (wait == null ? 0 : wait.seconds) });
		}

		static void Sweep ()
		{
			foreach (Object o in doomed.ToArray())
			{
				o.destroyed = true;
				GameObject g = o as GameObject;
				if (g == null) ((Component)o).gameObject.components.Remove((Component)o);
				else
				{
					scene.Remove(g);
					kept.Remove(g);
					foreach (Component c in g.components) c.destroyed = true;
				}
			}
			doomed.Clear();
			routines.RemoveAll(r => r.owner.destroyed);
		}
	}
}
