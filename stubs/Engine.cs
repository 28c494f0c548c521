// Stand-in for the Unity engine's player loop: the scene, the frame, time, screen, input, prefs,
// level loading and the log. No renderer and no physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The player loop that Unity runs; the host builds levels and drives the frames.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		/// <summary>Where Debug.Log lines, started clips and loaded levels go.</summary>
		public static Action<string> output = Console.WriteLine;
		/// <summary>The host's builder of a level by name.</summary>
		public static Action<string> build;
		public static string[] levels = new string[0];
		public static int frameCount;
		static object pendingLevel;

		public static void Print(string line)
		{
			output?.Invoke(line);
		}

		/// <summary>Empties the scene and clears time, input and the pending load, as a new process.</summary>
		public static void Reset()
		{
			scene.Clear();
			pendingLevel = null;
			frameCount = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.Clear();
			GUI.tap = null;
		}

		/// <summary>Empties the scene and has the host build the level, as Unity loads a scene.</summary>
		public static void Open(string name)
		{
			scene.Clear();
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levels, name);
			build(name);
		}

		internal static void Load(object level)
		{
			pendingLevel = level;
		}

		public static IEnumerable<GameObject> Live()
		{
			return scene.Where(g => g.activeInHierarchy);
		}

		static void Each(List<MonoBehaviour> list, Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
		{
			foreach (MonoBehaviour b in list)
				if (b.gameObject.activeInHierarchy && when(b))
					act(b);
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = Time.frame * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> list = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			Each(list, b => !b.awoken, b => { b.awoken = true; b.Call("Awake", null); });
			Each(list, b => b.awoken && !b.started, b => { b.started = true; b.Call("Start", null); });
			Each(list, b => b.started, b => b.Call("Update", null));
			Each(list, b => true, b => b.Tick());
			foreach (Rigidbody body in Live().Select(g => g.rigidbody).Where(r => r != null).ToList())
				body.transform.position += body.velocity * Time.deltaTime;
			Each(list, b => b.started, b => b.Call("LateUpdate", null));
			Each(list, b => b.started && b.gameObject.GetComponent<Animator>() != null, b => b.Call("OnAnimatorIK", 0));
			GUI.drawn.Clear();
			GUI.matrix = Matrix4x4.identity;
			Each(list, b => b.started, b => b.Call("OnGUI", null));
			GUI.tap = null;
			Input.EndFrame();
			scene.RemoveAll(g => g.destroyed);
			if (pendingLevel != null)
			{
				string name = pendingLevel is int index ? levels[index] : (string)pendingLevel;
				pendingLevel = null;
				Open(name);
				Print("level: " + name);
			}
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;

		public static void LoadLevel(int index)
		{
			Engine.Load(index);
		}

		public static void LoadLevel(string name)
		{
			Engine.Load(name);
		}
	}

	public static class Time
	{
		/// <summary>One frame of real time.</summary>
		public const float frame = 1f / 60;
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("log: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	/// <summary>Kept in memory for the process.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	/// <summary>The host sets the device's acceleration, the touches and the keys of this frame.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static void Press(KeyCode key)
		{
			down.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		/// <summary>Keys pressed this frame are up the next; a began touch stays, an ended one lifts.</summary>
		internal static void EndFrame()
		{
			up.Clear();
			up.UnionWith(down);
			down.Clear();
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < touches.Count; i++)
			{
				Touch t = touches[i];
				t.phase = TouchPhase.Stationary;
				touches[i] = t;
			}
		}

		internal static void Clear()
		{
			acceleration = Vector3.zero;
			touches.Clear();
			down.Clear();
			up.Clear();
		}
	}
}
