// Stand-in for Unity's object model: Object, GameObject, Component, Transform and MonoBehaviour,
// with messages, coroutines, InvokeRepeating, Instantiate and Destroy.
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

		/// <summary>
		/// This is only a null test here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).Destroy();
		}

		/// <summary>Copies the object with its children and components; references into the copied
		/// hierarchy point at the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from)
					CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object to))
				return to;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		/// <summary>The public fields that a scene would save: values, strings, objects and arrays.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				// Only public fields are copied, so private fields marked SerializeField and List
				// fields start at their defaults in the copy, unlike Unity's Instantiate, which
				// copies those as well.
				if (f.IsInitOnly || !(t.IsValueType || t == typeof(string) || t.IsArray || typeof(Object).IsAssignableFrom(t) || t == typeof(GUIStyle)))
					continue;
				f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		/// <summary>A prefab is kept out of the scene and never runs; its copies do.</summary>
		public bool isPrefab;
		public bool destroyed;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool active
		{
			get { return activeSelf; }
			set { activeSelf = value; }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Runs only while it and all its parents are active.</summary>
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			// Awake waits for the next Engine.Frame here, whereas Unity calls it within
			// AddComponent on an active object.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method of that name on every component; where none has it, nothing happens.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A message that nothing receives is silent here, where Unity's default
			// RequireReceiver option logs an error.
			foreach (Component c in components.ToList())
				c.Call(methodName, value);
		}

		internal void Destroy()
		{
			destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Destroy();
		}

		public static GameObject Find(string name)
		{
			// Only exact names match here; Unity also accepts a path through parents separated by
			// slashes.
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Live().FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => gameObject.audio;

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool active
		{
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		/// <summary>Calls a method of this name with none or one parameter, public or not, if it has one.</summary>
		internal void Call(string method, object value)
		{
			(Type, string) key = (GetType(), method);
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				m = GetType().GetMethods(flags).FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				// As Unity's console: the error is printed and the frame goes on.
				Engine.Print("error: " + e.InnerException.GetType().Name + " in " + GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}

	/// <summary>A child's place and angles are its parent's plus its own local ones.</summary>
	public class Transform : Component
	{
		Transform parent_;
		Vector3 localEuler;
		public Vector3 localPosition;
		public readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world place and angles.</summary>
		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 p = position, e = eulerAngles;
				parent_?.children.Remove(this);
				parent_ = value;
				parent_?.children.Add(this);
				position = p;
				eulerAngles = e;
			}
		}

		public Vector3 position
		{
			// The parent's rotation doesn't turn the local offset here, and angles simply add,
			// unlike Unity, where a child moves round with its rotating parent.
			get { return parent_ == null ? localPosition : parent_.position + localPosition; }
			set { localPosition = parent_ == null ? value : value - parent_.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set { localEuler = Wrap(value); }
		}

		public Vector3 eulerAngles
		{
			get { return parent_ == null ? localEuler : Wrap(parent_.eulerAngles + localEuler); }
			set { localEulerAngles = parent_ == null ? value : value - parent_.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		static Vector3 Wrap(Vector3 e)
		{
			return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360));
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 point)
		{
			Vector3 d = point - position;
			float flat = Mathf.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(-Mathf.Atan2(d.y, flat) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public void Rotate(float x, float y, float z)
		{
			localEulerAngles += new Vector3(x, y, z);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>A coroutine or a repeating invoke, due from a frame and a scaled time on.</summary>
		class Pending
		{
			public IEnumerator routine;
			public string method;
			public float at, repeat;
			public int frame;
		}

		readonly List<Pending> pending = new List<Pending>();

		/// <summary>Runs the routine to its first yield; the rest runs in later frames.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Pending p = new Pending { routine = routine };
			if (Step(p))
				pending.Add(p);
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			StartCoroutine(routine);
		}

		static bool Step(Pending p)
		{
			if (!p.routine.MoveNext())
				return false;
			p.frame = Engine.frameCount + 1;
			p.at = p.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			pending.Add(new Pending { method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			pending.RemoveAll(p => p.method == methodName);
		}

		/// <summary>Runs what is due this frame: resumes coroutines and calls invokes.</summary>
		internal void Tick()
		{
			foreach (Pending p in pending.ToList())
			{
				if (Engine.frameCount < p.frame || Time.time + 1e-4f < p.at || !pending.Contains(p))
					continue;
				if (p.routine != null)
				{
					if (!Step(p))
						pending.Remove(p);
					continue;
				}
				Call(p.method, null);
				p.at += p.repeat;
			}
		}
	}
}
