/*
 * Exercises the town menu end to end. The tutorial mark moves with the tutorial step, and the
 * settings buttons toggle sound, language and button type, save, and delete back to the title.
 * Five taps on the code area open a keypad that only leads to the debug menu after the full digit
 * sequence. The debug flags change shop buying and the dungeon map. windowMode is a string of
 * three-letter codes whose last code is the open window, and backing out removes codes from the
 * end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TownTests
{
	[Fact]
	public void TownMenuShowsTutorialHintsAndOpensFacilities()
	{
		var p = Play.NewGame();
		Assert.Equal(DataBaseText.getText("letsgoguild", 0), p.Find<GUIText>("text0").text);
		Assert.Equal("button_guild", GameObject.Find("tutorialmark(Clone)").transform.parent.name);
		// For each step the town menu is destroyed and rebuilt, so the mark is placed afresh; step
		// 8 has no mark, and ?. turns the missing object into null for the comparison.
		foreach (var (step, target) in new[] { (3, "button_shop"), (5, "button_setting"), (6, "button_gate"), (17, "button_guild"), (8, null) })
		{
			p.gm.playerData.tutorial = step;
			Object.Destroy(GameObject.Find("MenuTown(Clone)"));
			Object.Instantiate(p.gm.menuTown);
			p.Do("wait 1");
			Assert.Equal(target, GameObject.Find("tutorialmark(Clone)")?.transform.parent.name);
		}
		// The loop ends on tutorial 8, which shows the letsrandom hint.
		Assert.Equal(DataBaseText.getText("letsrandom", 0), p.Find<GUIText>("text0").text);
		p.Do("click MenuTown(Clone) buttonSetting", "wait 1");
		Assert.Equal("TwnStg", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuSetting(Clone)"));
		Assert.Null(GameObject.Find("MenuTown(Clone)"));
		p.Do("click MenuSetting(Clone) buttonBack", "wait 1", "click MenuTown(Clone) buttonHelp");
		Assert.Equal("Twn", p.gm.windowMode);
		Assert.Contains(p.log, l => l.StartsWith("OpenURL: "));
	}

	[Fact]
	public void SettingsToggleSaveAndDelete()
	{
		var p = Play.NewGame().Do("click MenuTown(Clone) buttonSetting", "wait 1", "tap button_sound");
		Assert.True(p.gm.systemData.sound);
		Assert.True(p.Find<AudioSource>("BGM(Clone)").mute && p.Find<AudioSource>("SE").mute);
		Assert.Equal("icon_soundon", p.Find<GUITexture>("button_sound").texture.name);
		Assert.Contains("\"sound\\\":true", System.IO.File.ReadAllText(PlayerPrefs.FilePath).Replace("\\u0022", "\\\""));
		p.Do("tap button_language", "wait 1", "tap button_type", "wait 1");
		Assert.Equal((1, 1), (p.gm.systemData.language, p.gm.systemData.buttontype));
		Assert.Equal("icon_english", p.Find<GUITexture>("button_language").texture.name);
		p.gm.playerData.tutorial = 5;
		p.Do("tap button_datasave");
		Assert.Equal(6, p.gm.playerData.tutorial);
		Assert.Equal(DataBaseText.getText("datasave", 1), GameObject.Find("MenuSetting(Clone)").transform.Find("winText(Clone)").Find("text0").GetComponent<GUIText>().text);
		Assert.Contains("playerdata", System.IO.File.ReadAllText(PlayerPrefs.FilePath));
		// Two delete taps leave the settings open; a third, plus the wait, wipes playerdata and
		// returns to the title.
		p.Do("tap button_datadelete", "tap button_datadelete");
		Assert.Equal("TwnStg", p.gm.windowMode);
		p.Do("tap button_datadelete", "wait 60");
		Assert.Equal("Ttl", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("Title(Clone)"));
		Assert.DoesNotContain("playerdata", System.IO.File.ReadAllText(PlayerPrefs.FilePath));
	}

	[Fact]
	public void KeypadOpensDebugOnlyForTheCode()
	{
		var p = Play.NewGame().Do("click MenuTown(Clone) buttonSetting", "wait 1");
		// Five taps on code open the keypad (TwnStgCod); a wrong digit followed by cancel goes
		// back to settings.
		for (int i = 0; i < 5; i++) p.Do("tap code");
		Assert.Equal("TwnStgCod", p.gm.windowMode);
		p.Do("wait 1", "click MenuCode(Clone) button1", "click MenuCode(Clone) cancel", "wait 1");
		Assert.Equal("TwnStg", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuSetting(Clone)"));
		for (int i = 0; i < 5; i++) p.Do("tap code");
		// Digits 0 to 9 in order open MenuDebug and close the keypad.
		p.Do(Enumerable.Range(0, 10).Select(i => "click MenuCode(Clone) button" + i).ToArray());
		Assert.NotNull(GameObject.Find("MenuDebug(Clone)"));
		Assert.Null(GameObject.Find("MenuCode(Clone)"));
	}

	[Fact]
	public void DebugFlagsMakeBuyingFreeListTheCatalogueAndMapEveryChest()
	{
		var p = Play.NewGame();
		var d = p.gm.playerData;
		// The same character is put in both the roster and team slot 0.
		d.charData[0] = d.teamData[0] = new CharData { id = "1", name = new[] { "A", "A" }, job = 1, pos = 0 };
		p.Do("click MenuTown(Clone) buttonSetting", "wait 1", "tap code", "tap code", "tap code", "tap code", "tap code");
		p.Do(Enumerable.Range(0, 10).Select(i => "click MenuCode(Clone) button" + i).ToArray());
		// mapchest is tapped twice, on then off, so the text reads OFF while free and allsell are
		// on; the next line turns it on again before the map is checked.
		p.Do("wait 1", "tap button_free", "tap button_allsell", "tap button_mapchest", "tap button_mapchest", "wait 1");
		Assert.Equal(("ismapchest: OFF", true, true, false), (p.Find<GUIText>("text0").text, p.gm.isfree, p.gm.isallsell, p.gm.ismapchest));
		p.Do("tap button_mapchest", "click MenuDebug(Clone) buttonBack", "wait 1", "click MenuSetting(Clone) buttonBack", "wait 1",
			"click MenuTown(Clone) buttonShop", "wait 1", "tap button_buy", "wait 1");
		// With allsell the buy list holds the whole catalogue at five rows a page, e.g. 26 items
		// give pagemax (26 - 1) / 5 = 5.
		Assert.Equal(("素手", (DataBase.itemData.Length - 1) / 5), (GameObject.Find("list0").transform.Find("name").GetComponent<GUIText>().text, p.gm.pagemax));
		p.Do("tap list4", "wait 1", "tap button_buy", "wait 1");
		// With isfree, money stays 500 and the bought item lands in slot 4.
		Assert.Equal((500, "1000"), (d.getMoney(), d.getItemDataId("4").id));
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "click MenuShop(Clone) buttonBack", "wait 1",
			"click MenuTown(Clone) buttonGate", "wait 60", "click MenuDungeon(Clone) buttonMap", "wait 1");
		// With ismapchest on, the map cell mark8_10 shows a chest.
		Assert.Equal("mark_chest", p.Find<GUITexture>("mark8_10").texture.name);
	}

	[Fact]
	public void WindowStackAndBackPath()
	{
		var p = Play.NewGame();
		var gm = p.gm;
		// "TwnBarSic" splits into three-letter codes: getWinstr gives the last, getWintop the
		// first, getCallstr the one before the last, and backWinstr drops the last.
		gm.windowMode = "TwnBarSic";
		Assert.Equal(("Sic", "Twn", "Bar"), (gm.getWinstr(), gm.getWintop(), gm.getCallstr()));
		gm.backWinstr();
		Assert.Equal(("Bar", "Twn"), (gm.getWinstr(), gm.getCallstr()));
		gm.windowMode = "Twn";
		// With only one code there is no caller, so getCallstr is empty.
		Assert.Equal("", gm.getCallstr());
		p.Do("click MenuTown(Clone) buttonSetting", "wait 1");
		for (int i = 0; i < 5; i++) p.Do("tap code");
		p.Do(Enumerable.Range(0, 10).Select(i => "click MenuCode(Clone) button" + i).ToArray());
		p.Do("wait 1", "click MenuDebug(Clone) buttonBack", "wait 1");
		// Back from the debug menu lands on settings, not on the keypad.
		Assert.Equal("TwnStg", gm.windowMode);
		p.Do("click MenuSetting(Clone) buttonBack", "wait 1");
		Assert.Equal("Twn", gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
	}
}
