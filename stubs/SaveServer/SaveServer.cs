// Stand-in for the game's save server (upload.php / download.php) that UICloud posts its form to through WWW:
// keeps each NAME's PASS and PLAYDATA in memory for the process (an empty PLAYDATA is refused) and answers as UICloud
// reads the text. No network.
using System;
using System.Collections.Generic;
using System.IO;

public static class SaveServer
{
	static readonly Dictionary<string, string[]> users = new Dictionary<string, string[]>();

	/// <summary>The answer to a form posted to url, by the url's file name.</summary>
	public static string Answer(string url, Dictionary<string, string> fields)
	{
		string name = fields["NAME"], pass = fields["PASS"];
		users.TryGetValue(name, out var user);
		switch (Path.GetFileName(new Uri(url).AbsolutePath))
		{
			case "upload.php":
				if (user != null && user[0] != pass) return "ERROR1 wrong password";
				if (fields["PLAYDATA"] == "") return "ERROR3 no play data";
				users[name] = new[] { pass, fields["PLAYDATA"] };
				return user == null ? "NEWRESIST" : "UPDATED";
			case "download.php":
				return user != null && user[0] == pass ? "<DOWNLOAD>" + user[1] : "ERROR2 wrong id or password";
		}
		return "ERROR0 not found";
	}
}
