// Stand-in for the game engine's core (UnityEngine), which cannot be had here: the scene, objects,
// components and the messages the engine sends them, coroutines and Invoke. Nothing is rendered or
// simulated; Engine.Step plays one fixed frame and Engine.Reset clears the scene and the saves.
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

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (t > 0f)
			{
				// Even Destroy with no delay removes the object at once in this stub, while Unity
				// puts off destruction until after the current Update loop.
				Engine.Later(t, null, () => Destroy(obj));
				return;
			}
			if (obj is GameObject go)
			{
				go.Remove();
			}
			else if (obj is Component c && c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only GameObjects can be copied here; any other Object fails the cast, whereas
			// Unity's Instantiate also copies components and assets.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which keeps the object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			Join(transform);
			if (inScene)
			{
				Engine.scene.Add(this);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Unity runs Awake and OnEnable as soon as a never-woken object is activated; here
			// they wait for the next Engine.Step, and OnEnable fires only for behaviours already
			// woken.
			var behaviours = All<MonoBehaviour>(true).Select(b => new { b, was = b.gameObject.activeInHierarchy }).ToList();
			active = value;
			foreach (var x in behaviours)
			{
				if (x.was != x.b.gameObject.activeInHierarchy && x.b.awoken && x.b.enabled)
				{
					Engine.Call(x.b, value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform t)
			{
				t.TakeOver(transform);
				components[0] = t;
				t.gameObject = this;
				transform = t;
				return c;
			}
			Join(c);
			return c;
		}

		void Join(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return All<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return All<T>(false).ToArray(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		IEnumerable<T> All<T>(bool inactiveToo)
		{
			if (!inactiveToo && !activeInHierarchy)
			{
				yield break;
			}
			foreach (T c in components.OfType<T>())
			{
				yield return c;
			}
			foreach (Transform child in transform.children.ToList())
			{
				foreach (T c in child.gameObject.All<T>(inactiveToo))
				{
					yield return c;
				}
			}
		}

		public void SendMessage(string methodName, object value)
		{
			// A message no behaviour handles is skipped silently here, while Unity's default logs
			// an error when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				Engine.Call(b, methodName, value);
			}
		}

		/// <summary>
		/// Whole names only; Unity also accepts a path with "/" separators.
		/// </summary>
		public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		internal void Remove()
		{
			if (destroyed)
			{
				return;
			}
			foreach (Transform child in transform.children.ToList())
			{
				child.gameObject.Remove();
			}
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			Engine.scene.Remove(this);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1))
			{
				Component clone = c.Clone();
				copy.Join(clone);
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		internal virtual Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				bool changed = isEnabled != value;
				isEnabled = value;
				if (changed && this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy)
				{
					Engine.Call(b, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>
		/// These return nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
		/// </summary>
		public void StartCoroutine(string methodName) { Begin(methodName, (IEnumerator)Engine.Call(this, methodName)); }
		public void StartCoroutine(string methodName, object value) { Begin(methodName, (IEnumerator)Engine.Call(this, methodName, value)); }
		public void StartCoroutine(IEnumerator routine) { Begin(null, routine); }

		void Begin(string routineName, IEnumerator body)
		{
			Routine r = new Routine { name = routineName, body = body };
			routines.Add(r);
			r.Advance();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Routine r in routines.Where(r => r.name == methodName).ToList())
			{
				r.stopped = true;
				routines.Remove(r);
			}
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(time, this, () => Engine.Call(this, methodName));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override Component Clone()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.awoken = b.started = false;
			b.routines = new List<Routine>();
			return b;
		}
	}

	internal class Routine
	{
		public string name;
		public IEnumerator body;
		public bool stopped;
		double resumeAt;
		int stepAt;

		public bool Due { get { return !stopped && Engine.frame > stepAt && Engine.clock + 1e-5 >= resumeAt; } }

		// Runs the body to its next yield; returns false once it has ended or was stopped.
		public bool Advance()
		{
			if (!body.MoveNext() || stopped)
			{
				stopped = true;
				return false;
			}
			stepAt = Engine.frame;
			resumeAt = body.Current is WaitForSeconds w ? Engine.clock + w.seconds : 0;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's own entry, playing the engine's part: Step plays frames, Reset clears the
	/// scene, the saves and the engine's static state.
	/// </summary>
	public static class Engine
	{
		public const float FrameLength = 0.02f;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static int frame;
		internal static double clock;
		static List<Tuple<double, MonoBehaviour, Action>> timers = new List<Tuple<double, MonoBehaviour, Action>>();

		/// <summary>The last address that Application.OpenURL opened.</summary>
		public static string OpenedUrl;

		internal static IEnumerable<GameObject> Live() { return scene.Where(g => g.activeInHierarchy).ToList(); }

		public static void Reset()
		{
			scene.ToList().ForEach(g => g.Remove());
			timers.Clear();
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
			clock = 0;
			AudioListener.volume = 1;
			Application.loadedLevelName = null;
			OpenedUrl = null;
			Input.mousePosition = new Vector3(0, 0, 0);
			Input.mouseButtonDown = Input.mouseButtonUp = false;
			Input.touches = new Touch[0];
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		static void Step()
		{
			frame++;
			Time.deltaTime = FrameLength * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> fresh = Behaviours().Where(b => !b.awoken).ToList();
			foreach (MonoBehaviour b in fresh)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.enabled && b)
				{
					Call(b, "OnEnable");
				}
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			// FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
			// times per frame depending on its fixed timestep.
			Each("FixedUpdate");
			Each("Update");
			foreach (var t in timers.Where(t => t.Item1 <= clock + 1e-5).ToList())
			{
				timers.Remove(t);
				if ((object)t.Item2 == null || t.Item2)
				{
					t.Item3();
				}
			}
			foreach (MonoBehaviour b in Behaviours().ToList())
			{
				foreach (Routine r in b.routines.ToList())
				{
					if (r.Due && b && b.gameObject.activeInHierarchy && !r.Advance())
					{
						b.routines.Remove(r);
					}
				}
			}
			Each("LateUpdate");
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.enabled))
			{
				if (b && b.gameObject.activeInHierarchy && b.enabled)
				{
					Call(b, message);
				}
			}
		}

		internal static void Later(float seconds, MonoBehaviour owner, Action action)
		{
			timers.Add(Tuple.Create(clock + seconds, owner, action));
		}

		// Calls the named method, public or not, as the engine does; a missing method is skipped.
		internal static object Call(MonoBehaviour b, string methodName, params object[] args)
		{
			for (Type type = b.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
				if (m != null)
				{
					try
					{
						return m.Invoke(b, args);
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			return null;
		}
	}
}
