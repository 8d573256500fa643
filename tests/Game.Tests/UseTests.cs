/*
 * Sets up guild characters through Guild and checks item and skill use from the guild and dungeon
 * menus. A herb heals a picked member and is consumed, while worn items cannot be dumped and items
 * with no effect here are refused and kept. Heal needs SP and no blocking status, and Camp behaves
 * differently in town and dungeon and works once in the dungeon. Appraisal spends the merchant's
 * SP per item. Results are read from player data, windowMode and Shown, which finds any active
 * GUIText with the given text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UseTests
{
	/// <summary>
	/// GetComponent&lt;GUIText&gt;()?.text makes objects without a GUIText compare as null, so they
	/// never match.
	/// </summary>
	static bool Shown(string text) => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<GUIText>()?.text == text);

	// A new game in the guild; each character (id 1, 2, ...) at level 10 with its job's own skill, in
	// the team when inTeam, placed in its slot as the team screen does.
	static Play Guild(bool inTeam, params int[] jobs)
	{
		var p = Play.NewGame();
		var d = p.gm.playerData;
		for (int i = 0; i < jobs.Length; i++)
		{
			var c = new CharData { id = "" + (i + 1), name = new[] { "C" + (i + 1), "C" + (i + 1) }, job = jobs[i], lv = 10 };
			c.hp = c.getMaxHp();
			c.sp = c.getMaxSp();
			// The skill id is 9 + job followed by "00": job 1 gives "1000", job 3 "1200" and job
			// 12 "2100".
			c.setskill[0] = (9 + jobs[i]) + "00";
			d.charData[i] = c;
			if (inTeam) { d.teamData[i] = c; c.pos = 0; c.obj = "TeamChar" + i; }
		}
		return p.Do("click MenuTown(Clone) buttonGuild", "wait 1");
	}

	[Fact]
	public void HerbHealsAPickedMemberAndIsGoneAWornItemIsNotDumped()
	{
		var p = Guild(true, 1, 1);
		var d = p.gm.playerData;
		// The three items fill slots 4, 5 and 6 in order, and the one in slot 5 is worn by member
		// 0.
		foreach (var id in new[] { "5000", "1000", "5001" }) d.addItemData(DataBase.getItemDataId(id));
		d.teamData[0].setArm(d.getItemDataId("5"));
		var b = d.teamData[1];
		b.hp = 100;
		p.Do("click MenuGuild(Clone) buttonItem", "wait 1", "tap list0", "wait 1", "tap button_use", "wait 1");
		// Use appends Iiu and Suc to the item window's codes while a target is picked.
		Assert.Equal("TwnBarUimIiuSuc", p.gm.windowMode);
		p.Do("tap list1", "wait 2");
		// The herb raises member 2 from 100 to 120 HP and empties slot 4, and the mode drops back
		// to TwnBarUim.
		Assert.Equal((120, null, "TwnBarUim"), (b.hp, d.getItemDataId("4"), p.gm.windowMode));
		Assert.True(Shown("C2 HP+20"));
		// Dumping the worn item shows soubisutenai; dumping the other one leaves slot 5 as it was
		// and empties slot 6.
		p.Do("tap list0", "wait 1", "tap button_dump", "wait 1");
		Assert.True(Shown(DataBaseText.getText("soubisutenai", 0)));
		p.Do("click MenuItem(Clone) buttonBack", "wait 1", "tap list1", "wait 1", "tap button_dump", "wait 1");
		Assert.Equal(("1000", null, "TwnBarUim"), (d.getItemDataId("5").id, d.getItemDataId("6"), p.gm.windowMode));
	}

	[Fact]
	public void AnItemThatDoesNothingHereIsRefusedAndKept()
	{
		var p = Guild(true, 1);
		foreach (var id in new[] { "6000", "1100" }) p.gm.playerData.addItemData(DataBase.getItemDataId(id));
		p.Do("click MenuGuild(Clone) buttonItem", "wait 1");
		foreach (var row in new[] { "list0", "list1" })
			p.Do("tap " + row, "wait 1", "tap button_use", "wait 1", "click MenuItem(Clone) buttonBack", "wait 1");
		// Each refused use plays SE:ng once, and both items stay in slots 4 and 5.
		Assert.Equal(2, p.log.Count(l => l == "SE:ng"));
		Assert.Equal(("6000", "1100", "TwnBarUim"), (p.gm.playerData.getItemDataId("4").id, p.gm.playerData.getItemDataId("5").id, p.gm.windowMode));
	}

	[Fact]
	public void HealNeedsSpAndNoBlockingStatusCampOnlyOnceATripInTheDungeon()
	{
		// The priest (2, Heal 1200 and Camp 1900) joins through the team screen, which names its scene object.
		var p = Guild(false, 1, 3);
		var d = p.gm.playerData;
		var (a, priest) = (d.charData[0], d.charData[1]);
		(d.teamData[0], a.pos, a.obj) = (a, 0, "TeamChar0");
		priest.setskill[1] = "1900";
		p.Do("click MenuGuild(Clone) buttonTeam", "wait 1", "tap list1", "wait 1", "tap list0", "tap button_back", "wait 1",
			"click MenuTeam(Clone) buttonBack", "wait 1", "click MenuGuild(Clone) buttonSkill", "wait 1", "tap list1", "wait 1");
		// The team screen gives the priest the scene-object name TeamChar1.
		Assert.Equal(("TeamChar1", "TwnBarSscUsk"), (priest.obj, p.gm.windowMode));
		a.hp = 10;
		p.Do("tap list0", "wait 1", "tap list0", "wait 2");
		// Heal in town raises member 1 from 10 to 30 HP more and leaves the priest at 47 SP.
		Assert.Equal((40, 47, "TwnBarSscUsk"), (a.hp, priest.sp, p.gm.windowMode));
		Assert.True(Shown("C1 HP+30"));
		p.Do("tap list1", "wait 1");
		// Camp in town leaves SP at 47 and sets karigoya.
		Assert.Equal((47, true, "TwnBarSscUsk"), (priest.sp, d.karigoya, p.gm.windowMode));
		priest.sp = 2;
		// With 2 SP, Heal is refused with sptarinai.
		p.Do("tap list0", "wait 1");
		Assert.True(Shown(DataBaseText.getText("sptarinai", 0)));
		priest.status[6] = 1;
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "tap list1", "wait 1");
		// status[6] blocks the priest's skill list with skilltsukaenai, and the mode falls back to
		// TwnBarSsc.
		Assert.True(Shown(DataBaseText.getText("skilltsukaenai", 0)));
		Assert.Equal("TwnBarSsc", p.gm.windowMode);

		(priest.status[6], priest.sp, a.hp) = (0, 20, 10);
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "click MenuGuild(Clone) buttonBack", "wait 1", "click MenuTown(Clone) buttonGate", "wait 60",
			"click MenuDungeon(Clone) buttonSkill", "wait 1", "tap list1", "wait 1", "tap list1", "wait 2");
		// In the dungeon Camp takes the priest from 20 to 15 SP and member 1 from 10 to 60 HP,
		// both HP displays update, and karigoya reads false.
		Assert.Equal((60, 15, false, "DgnSscUsk"), (a.hp, priest.sp, d.karigoya, p.gm.windowMode));
		Assert.Equal(("60/" + a.getMaxHp(), "60/" + a.getMaxHp()), (p.Find<GUIText>("CharHp0").text, p.Find<UnityEngine.UI.Text>("hp0").text));
		p.Do("tap list1", "wait 1");
		// A second Camp on the same trip is refused with karigoyadekinai and costs no SP.
		Assert.True(Shown(DataBaseText.getText("karigoyadekinai", 0)));
		Assert.Equal(15, priest.sp);
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "click MenuList(Clone) buttonBack", "wait 1", "click MenuDungeon(Clone) buttonStatus", "wait 1");
		Assert.Equal(("DgnStc", "C2"), (p.gm.windowMode, GameObject.Find("list1").transform.Find("name").GetComponent<GUIText>().text));
	}

	[Fact]
	public void AppraisalTakesTheMerchantsSpForEachItem()
	{
		var p = Guild(true, 12);
		var d = p.gm.playerData;
		var m = d.teamData[0];
		foreach (var id in new[] { "5000", "5001" }) d.addItemData(DataBase.getItemDataId(id));
		// Both items are set to unappraised (jg 0).
		d.getItemDataId("4").jg = d.getItemDataId("5").jg = 0;
		p.Do("click MenuGuild(Clone) buttonSkill", "wait 1", "tap list0", "wait 1", "tap list0", "wait 1");
		// The merchant's skill 2100 sets judgman to the merchant and opens the Wim window at 40
		// SP.
		Assert.Equal((m, "TwnBarSscUskWim", 40), (p.gm.judgman, p.gm.windowMode, m.sp));
		p.Do("tap list0", "wait 1");
		// Each appraisal sets jg to 1 and costs 2 SP, so 40 becomes 38.
		Assert.Equal((1, 38), (d.getItemDataId("4").jg, m.sp));
		m.sp = 1;
		// With 1 SP, below the 2 needed, the item is refused, and jg and SP are unchanged.
		p.Do("tap list1", "wait 1");
		Assert.True(Shown(DataBaseText.getText("sptarinai", 0)));
		Assert.Equal((0, 1), (d.getItemDataId("5").jg, m.sp));
	}
}
