/*
 * Checks what the town and title overlays show for a given save. The review prompt's OK and No
 * answers are recorded differently in system and player data, and the prompt is skipped for
 * another operating system. The house ad follows the language, and its close buttons work. The
 * money text, the iconbagover overlay and the team panel colours follow the player data, and the
 * help button opens a page.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownDisplayTests
{
	/// <summary>
	/// With this flag set, leaving the title is expected to open MenuReview instead of MenuTown.
	/// </summary>
	static readonly string reviewSave = CloudTests.Saved(d => d.eventflg[12] = 1);

	[Fact]
	public void ReviewPromptGivesTheRingOnOkAndRemembersNo()
	{
		var p = new Play(reviewSave).Do("wait 400", "click Title(Clone) touchstart", "wait 100");
		Assert.Null(GameObject.Find("MenuTown(Clone)"));
		// OK opens the store page, stores review 1 and gives item 8000, and only then does the
		// town appear.
		p.Do("click MenuReview(Clone) button_okreview", "wait 1");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID", p.log);
		Assert.Contains("\"review\":1", PlayerPrefs.GetString("systemdata"));
		Assert.Contains("\"id\":\"8000\"", PlayerPrefs.GetString("playerdata"));
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
		Assert.Null(GameObject.Find("MenuReview(Clone)"));

		// A fresh Play from the same save tests No, which stores review 2 and adds no item.
		p = new Play(reviewSave).Do("wait 400", "click Title(Clone) touchstart", "wait 100", "click MenuReview(Clone) button_noreview", "wait 1");
		Assert.Contains("\"review\":2", PlayerPrefs.GetString("systemdata"));
		Assert.DoesNotContain("\"id\":\"8000\"", PlayerPrefs.GetString("playerdata"));

		// The static operating-system value is swapped so the prompt is expected not to appear;
		// finally restores it even if the run throws, so later tests see the real value.
		string os = SystemInfo.operatingSystem;
		SystemInfo.operatingSystem = "Windows 11";
		try { new Play(reviewSave).Do("wait 400", "click Title(Clone) touchstart", "wait 100"); }
		finally { SystemInfo.operatingSystem = os; }
		Assert.Null(GameObject.Find("MenuReview(Clone)"));
	}

	[Fact]
	public void HouseAdShowsTheOtherGameByLanguageAndCloses()
	{
		// myadsno 1 with language 1 selects the English variant of ad 1, and the stored number
		// reads 0 once the ad has been shown.
		var p = new Play("{\"systemdata\":\"{\\\"language\\\":1,\\\"myadsno\\\":1}\"}").Do("wait 400");
		Assert.Equal("myads1_en", p.Find<Image>("adimage").sprite.name);
		Assert.Equal("Full free\nSequel of DefenseRPG", p.Find<Text>("adtext").text);
		Assert.Equal("DOWN LOAD", p.Find<Text>("adbutton").text);
		Assert.Equal(0, p.gm.systemData.myadsno);
		p.Do("click myads buttonDownload", "click myads close");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.defenserpg2", p.log);
		Assert.Null(GameObject.Find("myads"));
		p.Do("click Title(Clone) touchstart", "wait 100", "click MenuTown(Clone) buttonInn", "wait 1");
		// isCommand is cleared first, so the assertion proves that closing the inn ad sets it
		// again.
		p.gm.isCommand = false;
		p.Do("tap innadclose");
		Assert.True(p.gm.isCommand);
		Assert.Null(GameObject.Find("innad"));
	}

	[Fact]
	public void MoneyBagIconTeamPanelsAndHelpShowThePlayersState()
	{
		var p = new Play().Do("wait 400", "click Title(Clone) touchstart", "wait 100", "tap button_help", "wait 1");
		Assert.Contains("OpenURL: http://studio.example/dungeonrpg/help_jp#town", p.log);
		// A new game starts with 500 money.
		Assert.Equal("500", p.Find<TextMesh>("money").text);
		var d = p.gm.playerData;
		// 500 - 120 gives the 380 checked below, and filling item slot 4 is expected to bring up
		// iconbagover.
		d.changeMoney(-120);
		d.itemData[4] = DataBase.getItemDataId("0000");
		p.Do("wait 1");
		Assert.Equal("380", p.Find<TextMesh>("money").text);
		Assert.NotNull(GameObject.Find("iconbagover"));
		for (int i = 0; i < 3; i++) {
			d.teamData[i] = new CharData { name = new[] { "c" + i, "c" + i }, job = 1, hp = 3 };
		}
		// Expected colours: member 0 with status[1] has red name and HP, member 1 with status[5]
		// has a magenta name and light-red HP, and member 2 at full HP is white.
		d.teamData[0].status[1] = 1;
		d.teamData[1].status[5] = 1;
		d.teamData[2].hp = d.teamData[2].getMaxHp();
		Object.Instantiate(p.gm.teamPrefab);
		p.Do("wait 1");
		Assert.Null(GameObject.Find("iconbagover"));
		Assert.Equal(new[] { Color.red, Color.magenta, Color.white }, new[] { p.Find<Text>("name0").color, p.Find<Text>("name1").color, p.Find<Text>("name2").color });
		Assert.Equal(new[] { Color.red, new Color(1, 0.7f, 0.7f, 1), Color.white }, new[] { p.Find<Text>("hp0").color, p.Find<Text>("hp1").color, p.Find<Text>("hp2").color });
		Assert.Equal(new[] { Color.red, Color.magenta }, new[] { p.Find<GUIText>("CharName0").color, p.Find<GUIText>("CharName1").color });
		Assert.Equal(new Color(1, 0.7f, 0.7f, 1), p.Find<GUIText>("CharHp1").color);
		Assert.Equal("c2", p.Find<GUIText>("CharName2").text);
		// Slot 3 has no member, so its SP text is empty.
		Assert.Equal("", p.Find<Text>("sp3").text);
	}
}
