using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives a level through the example host from a clean state, as a new process would.</summary>
public abstract class Game
{
	readonly StringWriter log = new StringWriter();
	Host host;

	protected Game()
	{
		PlayerPrefs.DeleteAll();
		AdmobInterstitial.bol_ = true;
	}

	/// <summary>Builds the level and returns what it printed.</summary>
	protected string Open(string level)
	{
		host = new Host(level, log);
		return Take();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	protected string Run(params string[] commands)
	{
		foreach (string command in commands)
			host.Run(command);
		return Take();
	}

	string Take()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	protected static GameObject Obj(string name) => Host.Find(name);
	protected static T Get<T>(string name) where T : Component => Host.Find(name).GetComponent<T>();
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
