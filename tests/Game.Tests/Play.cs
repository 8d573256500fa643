using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game as the Player does, on a fresh PlayerPrefs file, and keeps what it printed.</summary>
public class Play
{
	public readonly List<string> log = new List<string>();
	public gmScript gm => GameObject.Find("GameManager").GetComponent<gmScript>();

	public Play(string prefs = null)
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs.json");
		if (prefs != null) File.WriteAllText(PlayerPrefs.FilePath, prefs);
		Engine.Output = log.Add;
		Host.Boot();
	}

	/// <summary>A new game, started from the title into the town.</summary>
	public static Play NewGame() => new Play().Do("wait 400", "click Title(Clone) touchstart", "wait 100");

	public Play Do(params string[] commands)
	{
		foreach (var c in commands) Host.Do(c);
		return this;
	}

	public T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
