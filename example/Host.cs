// The example host: Unity's part around the scripts. It takes the player's input as typed
// commands, runs the frames and prints what the last frame drew where it changed.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Drives the engine for a console session: each command sets input or acts on an object, then
/// frames run and the screen is printed only when it has changed.
/// </summary>
public class Host
{
	readonly TextWriter output;
	/// <summary>
	/// The last screen printed, so Show can skip a frame that drew the same as the one before; it
	/// starts empty.
	/// </summary>
	string screen = "";

	/// <summary>
	/// The Engine hooks are set before Reset and Open because Open calls build and reads levels.
	/// The single Frame runs Awake, Start and OnGUI so that the first screen can be shown.
	/// </summary>
	public Host(string level, TextWriter output)
	{
		this.output = output;
		Engine.output = output.WriteLine;
		Engine.build = Levels.Build;
		Engine.levels = Levels.names;
		Engine.Reset();
		Engine.Open(Level(level));
		Engine.Frame();
		Show();
	}

	/// <summary>
	/// A number is an index into Levels.names, so "2" opens "gameplay"; an index outside 0 to 2
	/// throws IndexOutOfRangeException.
	/// </summary>
	static string Level(string level)
	{
		return int.TryParse(level, out int index) ? Levels.names[index] : level;
	}

	/// <summary>A running object of that name, else an inactive one of the scene.</summary>
	public static GameObject Find(string name)
	{
		// GameObject.Find only sees objects active in the hierarchy, so the fallback reaches
		// inactive objects and prefabs; the first match in scene order wins.
		GameObject g = GameObject.Find(name) ?? Engine.scene.FirstOrDefault(o => o.name == name && !o.destroyed);
		if (g == null)
			throw new ArgumentException("no object " + name);
		return g;
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on any locale; bad text gives a
	/// FormatException, which Run reports.
	/// </summary>
	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	public void Run(string line)
	{
		// Quoted words stay whole without their quotes: state Bike0 "Jump Up" air gives state,
		// Bike0, Jump Up and air.
		string[] w = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
		if (w.Length == 0)
			return;
		int frames = 1;
		try
		{
			switch (w[0])
			{
				case "tap":
					// A tap uses top-left screen coordinates and is consumed by the first
					// GUI.Button it lands in during the next OnGUI pass.
					GUI.tap = new Vector2(Number(w[1]), Number(w[2]));
					break;
				case "touch":
					// Touch positions count y from the bottom, so on a screen 800 high "touch 100
					// 200" gives (100, 600); fingerId is the count before adding, 0 for the first
					// finger.
					Input.touches.Add(new Touch { position = new Vector2(Number(w[1]), Screen.height - Number(w[2])), fingerId = Input.touchCount, phase = TouchPhase.Began });
					break;
				case "release":
					// Touches are only marked Ended here: scripts see them in that phase for one
					// frame, and Input.EndFrame then removes them.
					for (int i = 0; i < Input.touchCount; i++)
					{
						Touch lifted = Input.touches[i];
						lifted.phase = TouchPhase.Ended;
						Input.touches[i] = lifted;
					}
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
					break;
				case "look":
					Transform head = Find("HeadCamera").transform;
					// Only the yaw changes. HeadCamera exists in the gameplay level alone;
					// elsewhere Find throws and the command is reported as bad.
					head.eulerAngles = new Vector3(head.eulerAngles.x, Number(w[1]), head.eulerAngles.z);
					break;
				case "key":
					Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
					// Two frames run: the key reads as down in the first, EndFrame moves it to up,
					// and GetKeyUp sees it in the second.
					frames = 2;
					break;
				case "send":
					GameObject other = w.Length > 3 ? Find(w[3]) : null;
					// With a fourth word, OnCollision methods get a Collision around that object
					// and other methods get its Collider; without one, the message is sent with
					// null.
					object with = other == null ? null : w[2].StartsWith("OnCollision") ? new Collision(other) : (object)other.GetComponent<Collider>();
					Find(w[1]).SendMessage(w[2], with);
					break;
				case "state":
					// This takes the first Animator of the named object. While the bikes are
					// inactive, "Biker" finds Bike0's rider and "Bike0" finds the bike's own
					// Animator.
					Animator animator = Find(w[1]).GetComponent<Animator>();
					animator.state = w[2];
					animator.stateTag = w.Length > 3 ? w[3] : "";
					break;
				case "wait":
					// Seconds become frames at 60 a second: wait 0.5 runs 30 frames, and anything
					// under half a frame still runs one.
					frames = Math.Max(1, (int)Math.Round(Number(w[1]) / Time.frame));
					break;
				case "open":
					// LoadLevel only queues the level; the frame that runs after this command
					// opens it at its end.
					Application.LoadLevel(Level(w[1]));
					break;
				case "inspect":
					Inspect(Find(w[1]));
					break;
				case "prefs":
					// The SortedDictionary gives the keys in order.
					foreach (var pref in PlayerPrefs.values)
						output.WriteLine("pref: " + pref.Key + " = " + Format(pref.Value));
					break;
				default:
					output.WriteLine("unknown command: " + w[0]);
					// No frame runs after an unknown command.
					return;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
		{
			// Only these three kinds of exception are reported; as with an unknown command, no
			// frame runs.
			output.WriteLine("bad command: " + line + " (" + e.Message + ")");
			return;
		}
		// Only the last frame's drawing is compared and printed, so screens drawn earlier during a
		// wait are not shown.
		for (int i = 0; i < frames; i++)
			Engine.Frame();
		Show();
	}

	void Show()
	{
		string now = string.Join(" | ", GUI.drawn);
		if (now == screen)
			return;
		screen = now;
		output.WriteLine("screen: " + now);
	}

	/// <summary>The active flag and position, and the public number, bool and string fields of its scripts.</summary>
	void Inspect(GameObject g)
	{
		output.WriteLine(g.name + ": active " + g.activeSelf + ", position " + g.transform.position);
		foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>())
		{
			// Only primitive types such as int, float and bool, and strings, are listed; arrays,
			// vectors and object references are skipped.
			var fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.FieldType.IsPrimitive || f.FieldType == typeof(string));
			output.WriteLine("  " + script.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + " " + Format(f.GetValue(script)))));
		}
	}

	static string Format(object value)
	{
		// Floats keep at most two decimals: 2.456 prints as 2.46 and 3.0 as 3.
		return value is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
