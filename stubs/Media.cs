// Stand-in for Unity's GUI, art, sound and animation: GUI notes what it draws each frame, art is
// blank and named, sources print the clip they start, the Animator is in the state the host sets,
// and AndroidJavaObject stands in for a Java ad plugin.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name;

		public GUIStyle(string name)
		{
			this.name = name;
		}
	}

	public class Texture : Object
	{
		public int width, height;

		public Texture(string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	/// <summary>Notes what it draws this frame; a button is pressed by a tap of this frame.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<string> drawn = new List<string>();
		/// <summary>Where the screen was tapped this frame, from the top left.</summary>
		public static Vector2? tap;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("button " + style?.name);
			if (tap == null)
				return false;
			Vector2 p = new Vector2((tap.Value.x - matrix.translation.x) / matrix.scale.x, (tap.Value.y - matrix.translation.y) / matrix.scale.y);
			if (!position.Contains(p))
				return false;
			tap = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style = null)
		{
			drawn.Add("label \"" + text.Replace("\n", "\\n") + "\"");
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + image?.name);
		}
	}

	/// <summary>Plays until stopped or paused; clips have no length here.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			if (clip != null)
				Engine.Print("sound: " + clip.name);
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		readonly string path, tag;

		public AnimatorStateInfo(string path, string tag)
		{
			this.path = path;
			this.tag = tag;
		}

		public bool IsName(string name) => name == path;
		public bool IsTag(string tag) => tag == this.tag;
	}

	/// <summary>Parameters, and the state that the host puts it in, as its controller would; the IK and
	/// look-at setters keep their values.</summary>
	public class Animator : Component
	{
		public string state = "", stateTag = "";
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float lookAtWeight;
		public Vector3 lookAtPosition;
		public readonly float[] ikPositionWeight = new float[4], ikRotationWeight = new float[4];
		public readonly Vector3[] ikPosition = new Vector3[4];
		public readonly Quaternion[] ikRotation = new Quaternion[4];

		T Get<T>(string name) => parameters.TryGetValue(name, out object v) ? (T)v : default(T);

		public bool GetBool(string name) => Get<bool>(name);
		public int GetInteger(string name) => Get<int>(name);
		public float GetFloat(string name) => Get<float>(name);
		public void SetBool(string name, bool value) => parameters[name] = value;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public void SetFloat(string name, float value) => parameters[name] = value;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, stateTag);

		public void SetLookAtWeight(float weight) => lookAtWeight = weight;
		public void SetLookAtPosition(Vector3 position) => lookAtPosition = position;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikPositionWeight[(int)goal] = value;
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) => ikRotationWeight[(int)goal] = value;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPosition[(int)goal] = position;
		public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => ikRotation[(int)goal] = rotation;
	}

	/// <summary>No Java here: logs each call. An ad plugin says its interstitial is loaded once
	/// playintads was called.</summary>
	public class AndroidJavaObject
	{
		readonly string className;
		readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Call<object>(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Engine.Print("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
			calls.Add(methodName);
			if (methodName == "isInterstitialLoaded")
				return (T)(object)calls.Contains("playintads");
			return default(T);
		}
	}
}
