/*
 * Cloud save tests through Play: Saved turns a changed new game into prefs-file text, and Cloud
 * starts a Play from that text, opens the title's data panel and types an id and a password.
 * Uploads and downloads go through WWW, and the tests read the outcome in the info text, the log
 * and systemData.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CloudTests
{
	/// <summary>The prefs of a new game changed by change and saved.</summary>
	internal static string Saved(Action<PlayerData> change)
	{
		var p = Play.NewGame();
		change(p.gm.playerData);
		p.gm.SavePlayerdata();
		return File.ReadAllText(PlayerPrefs.FilePath);
	}

	static Play Cloud(string prefs, string id, string pass) =>
		new Play(prefs).Do("wait 400", "click Title(Clone) buttondata", "wait 1", "type id " + id, "type pass " + pass);

	[Fact]
	public void UploadThenDownloadOnANewGameBringsTheSaveBack()
	{
		// A new id each run, so the first upload registers (NEWRESIST) and the second updates
		// (UPDATED).
		string id = Guid.NewGuid().ToString("N");
		var p = Cloud(Saved(d => d.setMoney(1234)), id, "secret").Do("click UICloud(Clone) upload", "click UIDialog(Clone) yes", "wait 2");
		Assert.Contains("NEWRESIST", p.log);
		Assert.Equal("Updata completed", p.Find<Text>("info").text);
		Assert.Equal(new[] { id, "secret" }, new[] { p.gm.systemData.userid, p.gm.systemData.userpass });
		Assert.Contains("\"userpass\":\"secret\"", PlayerPrefs.GetString("systemdata"));
		p.Do("click UIDialog(Clone) yes", "click UICloud(Clone) upload", "click UIDialog(Clone) yes", "wait 2");
		Assert.Contains("UPDATED", p.log);

		// A second Play started with no prefs text gets the save back by id and password, with
		// money at 1234 again.
		p = Cloud(null, id, "secret").Do("click UICloud(Clone) download", "click UIDialog(Clone) yes", "wait 2");
		Assert.Equal(1234, p.gm.playerData.getMoney());
		Assert.Equal("素手", p.gm.playerData.itemData[0].name[0]);
		Assert.Equal("Updata completed", p.Find<Text>("info").text);
		p.Do("click UIDialog(Clone) yes", "click UICloud(Clone) back", "click Title(Clone) touchstart", "wait 100");
		Assert.Equal(("Twn", 1234), (p.gm.windowMode, p.gm.playerData.getMoney()));
	}

	[Fact]
	public void EmptyFieldsAreRefusedAndServerErrorsShown()
	{
		string id = Guid.NewGuid().ToString("N");
		var p = Cloud(null, id, "").Do("click UICloud(Clone) upload", "click UICloud(Clone) download");
		// An empty password makes both buttons answer SE:ng and open no dialog.
		Assert.Equal(2, p.log.FindAll(l => l == "SE:ng").Count);
		Assert.Null(GameObject.Find("UIDialog(Clone)"));
		p.Do("type pass a", "click UICloud(Clone) download", "click UIDialog(Clone) yes", "wait 2");
		Assert.StartsWith("ERROR", p.Find<Text>("info").text);
		// With no save yet, the upload is refused.
		p.Do("click UIDialog(Clone) yes", "click UICloud(Clone) upload", "click UIDialog(Clone) yes", "wait 2");
		// With no play data saved, the upload is refused and no password is kept.
		Assert.Equal(("ERROR3 no play data", null), (p.Find<Text>("info").text, p.gm.systemData.userpass));
		PlayerPrefs.SetString("playerdata", "{}");
		// The upload with a goes through and keeps a; the retry with b ends in ERROR and leaves a.
		p.Do("click UIDialog(Clone) yes", "click UICloud(Clone) upload", "click UIDialog(Clone) yes", "wait 2",
			"click UIDialog(Clone) yes", "type pass b", "click UICloud(Clone) upload", "click UIDialog(Clone) yes", "wait 2");
		Assert.StartsWith("ERROR", p.Find<Text>("info").text);
		Assert.Equal("a", p.gm.systemData.userpass);
		Assert.False(GameObject.Find("UICloud(Clone)").transform.Find("connecting").gameObject.activeSelf);
		p.Do("click UIDialog(Clone) yes", "click UICloud(Clone) back", "wait 1");
		Assert.Null(GameObject.Find("UICloud(Clone)"));
	}
}
