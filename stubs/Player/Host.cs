// Stand-in for the Unity player (the host's part and no more): loads the scene's root objects from their prefab files,
// runs frames and takes typed commands, one a line: tap NAME, click NAME METHOD, type NAME TEXT, wait N, show, quit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	/// <summary>Loads the scene roots as Unity loads a scene: Main Camera, GameManager, SE, logo.</summary>
	public static void Boot()
	{
		Engine.Reset();
		WWW.Server = SaveServer.Answer;
		foreach (var name in new[] { "Main Camera", "GameManager", "SE", "logo" })
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + name)).name = name;
	}

	/// <summary>Runs one typed command; false on quit.</summary>
	public static bool Do(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0])
		{
			case "tap":
				var inset = Active(rest)?.GetComponent<GUITexture>()?.pixelInset;
				if (inset is Rect r) Input.Touch(r.x + r.width / 2, r.y + r.height / 2);
				else Engine.Output("no active GUITexture " + rest);
				break;
			case "click":
				Active(string.Join(" ", words.Skip(1).SkipLast(1)))?.SendMessage(words.Last());
				Engine.Frame();
				break;
			case "type":
				var target = Active(words[1]);
				var text = string.Join(" ", words.Skip(2));
				if (target?.GetComponent<InputField>() is InputField field) field.text = text;
				else GUI.typed = text;
				Engine.Frame();
				break;
			case "wait":
				for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
				break;
			case "show":
				foreach (var g in Engine.SceneObjects().Where(g => g.activeInHierarchy))
				{
					var t = g.GetComponent<GUIText>()?.text ?? g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text ?? g.GetComponent<InputField>()?.text;
					if (t != null) Engine.Output(g.name + ": " + t);
				}
				break;
			case "quit":
				return false;
			default:
				Engine.Output("unknown command " + words[0]);
				break;
		}
		return true;
	}

	static GameObject Active(string name)
	{
		var g = GameObject.Find(name);
		if (g == null) Engine.Output("no active object " + name);
		return g;
	}
}
