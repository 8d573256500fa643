/*
 * Exercises the guild screens: making a character, filling team slots, the character sheet with
 * its tabs and actions, equipment and skill slots, and job change. Guild writes the roster into
 * charData, puts each member whose pos isn't -1 into the next empty teamData slot, then opens the
 * guild. Ch builds a character at full HP whose first set skill comes from its job. Checks use the
 * scene lookups, object names and window-mode strings the game sets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuildTests
{
	/// <summary>
	/// True when any active GUIText in the scene shows exactly this text.
	/// </summary>
	static bool Shown(string text) => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<GUIText>()?.text == text);
	/// <summary>
	/// Takes "parent/child", finds the parent by name and the child under its transform, and
	/// returns the child's GUIText text; a path without a slash throws on index 1.
	/// </summary>
	static string Text(string path) => GameObject.Find(path.Split('/')[0]).transform.Find(path.Split('/')[1]).GetComponent<GUIText>().text;

	// A new game in the guild with the given roster; members (pos 0/1) fill the team slots in order.
	static Play Guild(params CharData[] roster)
	{
		var p = Play.NewGame();
		var d = p.gm.playerData;
		for (int i = 0; i < roster.Length; i++) {
			d.charData[i] = roster[i];
			// The count of filled slots is the next free index, so members take slots 0, 1, ... in
			// roster order provided the slots fill from the front.
			if (roster[i].pos != -1) d.teamData[d.teamData.Count(c => c != null)] = roster[i];
		}
		return p.Do("click MenuTown(Clone) buttonGuild", "wait 1");
	}

	static CharData Ch(string id, int job, int pos = -1)
	{
		var c = new CharData { id = id, name = new[] { "C" + id, "C" + id }, job = job, pos = pos };
		c.hp = c.getMaxHp();
		// The set skill is (9 + job) followed by "00": job 3 gives 12 and so "1200", and job 2
		// gives "1100".
		c.setskill[0] = (9 + job) + "00";
		return c;
	}

	[Fact]
	public void NewCharacterNeedsANameOfUpTo8AndJoinsTheRoster()
	{
		// A blank name with male chosen shows the blank-name text.
		var p = Guild().Do("click MenuGuild(Clone) buttonName", "wait 1", "type textfield", "tap button_male");
		Assert.True(Shown(DataBaseText.getText("mozikuhaku", 0)));
		// Nine letters are over the limit of eight, and the window stays at TwnBar.
		p.Do("type textfield ABCDEFGHI", "tap button_male");
		Assert.True(Shown(DataBaseText.getText("moziover", 0)));
		Assert.Equal("TwnBar", p.gm.windowMode);
		p.Do("type textfield Alice", "tap button_female", "wait 1");
		Assert.Equal(("TwnBarSjb", "僧侶"), (p.gm.windowMode, Text("MenuJob(Clone)/job3")));
		p.Do("tap job3", "wait 1");
		var c = p.gm.playerData.charData[0];
		// The new character gets id "1", sex 1 from the female button, level 1, pos -1 outside the
		// team, and skill 1200 from job 3.
		Assert.Equal(("1", "Alice", 1, 3, 1, -1, "1200"), (c.id, c.name[0], c.sex, c.job, c.lv, c.pos, c.setskill[0]));
		// HP and SP start full and tutorial moves to 2.
		Assert.Equal((c.getMaxHp(), c.getMaxSp(), 2), (c.hp, c.sp, p.gm.playerData.tutorial));
		p.Do("click MenuGuild(Clone) buttonChar", "wait 1");
		Assert.Equal("TwnBarSic", p.gm.windowMode);
		Assert.Equal("Alice", Text("list0/name"));
		Assert.Equal("job_f3", GameObject.Find("list0").transform.Find("charchip").GetComponent<GUITexture>().texture.name);
	}

	[Fact]
	public void TeamSlotTakesACharacterOutsideTheTeamAndOpensTheSheet()
	{
		var p = Guild(Ch("1", 1, 0), Ch("2", 2)).Do("click MenuGuild(Clone) buttonTeam", "wait 1");
		Assert.Equal("C1", Text("list0/name"));
		// Only C1 is in the team; the other three slots show empty names, and the fourth slot's
		// icon is icon_no4.
		Assert.Equal(new[] { "", "", "" }, new[] { 1, 2, 3 }.Select(i => Text("list" + i + "/name")));
		Assert.Equal("icon_no4", GameObject.Find("list3").transform.Find("no").GetComponent<GUITexture>().texture.name);
		p.gm.playerData.tutorial = 2;
		// Tapping empty slot 1 lists characters outside the team, here only C2, with no back
		// button.
		p.Do("tap list1", "wait 1");
		Assert.Equal(("TwnBarCtmSta", "C2"), (p.gm.windowMode, Text("list0/name")));
		Assert.Null(GameObject.Find("list1"));
		Assert.Null(GameObject.Find("button_back"));
		p.Do("tap list0", "tap button_back", "wait 1");
		var d = p.gm.playerData;
		// C2 fills team slot 1 with pos 1 and tutorial goes from 2 to 3.
		Assert.Equal(("2", 1, 3, "TwnBarCtm"), (d.teamData[1].id, d.teamData[1].pos, d.tutorial, p.gm.windowMode));
		Assert.Equal("C2", Text("list1/name"));
		// Tapping a filled slot opens that character's sheet.
		p.Do("tap list0", "wait 1");
		Assert.Equal(("TwnBarCtmIch", "C1"), (p.gm.windowMode, Text("MenuChar(Clone)/name")));
	}

	[Fact]
	public void SheetTabsArrowsPositionLeaveAndDelete()
	{
		var p = Guild(Ch("1", 1, 0), Ch("2", 2, 1), Ch("3", 3)).Do("click MenuGuild(Clone) buttonTeam", "wait 1", "tap list0", "wait 1");
		Assert.Equal(("戦士", "1"), (Text("stateinfo/jobname"), Text("stateinfo/joblv")));
		// This sheet, opened from the team, has no delete button.
		Assert.Null(GameObject.Find("button_chardelete"));
		p.Do("tap arrow_right");
		// arrow_right walks the team: C1 to C2, then back to C1, since C3 is outside the team.
		Assert.Equal("C2", Text("MenuChar(Clone)/name"));
		Assert.DoesNotContain(p.log, l => l.StartsWith("OpenURL"));
		p.Do("tap arrow_right", "tap button_changeequip");
		Assert.Equal(("C1", "素手"), (Text("MenuChar(Clone)/name"), Text("eqinfo0/name")));
		// The equipment tab hides the status block.
		Assert.Null(GameObject.Find("stateinfo"));
		p.Do("tap button_changeskill");
		Assert.Equal(("強打", "なし"), (Text("skillinfo0/name"), Text("skillinfo5/name")));
		p.Do("tap button_changepos", "tap button_person");
		var a = p.gm.playerData.charData[0];
		// The position button and then the person button set pos to 1 and show the pos_front icon.
		Assert.Equal((1, "pos_front"), (a.pos, GameObject.Find("button_changepos").GetComponent<GUITexture>().texture.name));
		// In the shop's changing room and the dungeon's sheet mode, the leave button does nothing
		// and the member stays in slot 0.
		foreach (var mode in new[] { "TwnShpSeiIch", "DgnCtmIch" }) {
			p.gm.windowMode = mode;
			p.Do("tap button_teamout");
			Assert.Same(a, p.gm.playerData.teamData[0]);
		}
		p.gm.windowMode = "TwnBarCtmIch";
		p.Do("tap button_teamout", "wait 1");
		// In the guild's mode, leaving sets pos to -1, empties team slot 0 and returns to the team
		// list.
		Assert.Equal((-1, "TwnBarCtm"), (a.pos, p.gm.windowMode));
		Assert.Null(p.gm.playerData.teamData[0]);
		Assert.Equal("", Text("list0/name"));
		// Deleting C3 from the character list clears charData[2] and leaves C1 and C2 in place.
		p.Do("click MenuTeam(Clone) buttonBack", "wait 1", "click MenuGuild(Clone) buttonChar", "wait 1", "tap list2", "wait 1", "tap button_chardelete", "wait 1");
		Assert.Equal(("TwnBarSic", "C1", "C2"), (p.gm.windowMode, p.gm.playerData.charData[0].name[0], p.gm.playerData.charData[1].name[0]));
		Assert.Null(p.gm.playerData.charData[2]);
		Assert.Null(GameObject.Find("list2"));
	}

	[Fact]
	public void EquipmentSlotListsWhatFitsAndSkillSlotSetsASkill()
	{
		var a = Ch("1", 3, 0);
		// skill[1] holds 1201, which shows as the second choice when setting a skill.
		a.skill[1] = "1201";
		var p = Guild(a);
		var d = p.gm.playerData;
		d.addItemData(DataBase.getItemDataId("1100"));
		d.addItemData(DataBase.getItemDataId("1200"));
		// The items land in bag slots 4 and 5, and slot 4 (1100) goes on the character.
		a.setArm(d.itemData[4]);
		d.tutorial = 17;
		p.Do("click MenuGuild(Clone) buttonTeam", "wait 1", "tap list0", "wait 1", "tap button_changeequip", "tap eqinfo0", "wait 1");
		Assert.Equal(("TwnBarCtmIchEim", "素手", "ハンマー", "E"), (p.gm.windowMode, Text("list0/name"), Text("list1/name"), Text("list1/equip")));
		// For job 3 only bare hands and the hammer are listed, the hammer marked E; item 1200 is
		// not offered.
		Assert.Null(GameObject.Find("list2"));
		p.Do("tap list0", "wait 1");
		// Choosing bare hands sets eq[0] to "0" and the hammer's chara to "-1".
		Assert.Equal(("0", "-1", "TwnBarCtmIch", "素手"), (a.eq[0], d.itemData[4].chara, p.gm.windowMode, Text("eqinfo0/name")));
		p.Do("tap button_changeskill", "tap skillinfo1", "wait 1");
		Assert.Equal(("TwnBarCtmIchCsk", "なし", "キュア"), (p.gm.windowMode, Text("list0/name"), Text("list1/name")));
		p.Do("tap list1", "wait 1");
		// Setting the skill moves tutorial from 17 to 18.
		Assert.Equal(("1201", 18, "キュア"), (a.setskill[1], d.tutorial, Text("skillinfo1/name")));
		p.gm.windowMode = "TwnShpSeiIch";
		p.Do("tap skillinfo2", "wait 1");
		// In the changing-room mode a tap on a skill slot opens nothing.
		Assert.Equal("TwnShpSeiIch", p.gm.windowMode);
	}

	[Fact]
	public void JobChangeNeedsNoStatusAndJobLevel20()
	{
		// ill has job level 25 but a status set; ok has job level exactly 20, and its sp is set to
		// 9 to show it change.
		var ill = Ch("1", 1); ill.joblv[1] = 25; ill.status[2] = 1;
		var ok = Ch("3", 1); ok.joblv[1] = 20; ok.sex = 1; ok.sp = 9;
		var p = Guild(ill, Ch("2", 1), ok).Do("click MenuGuild(Clone) buttonJob", "wait 1", "tap list0");
		// A character with a status is refused with the first message.
		Assert.True(Shown(DataBaseText.getText("tenshokudekinai1", 0)));
		p.Do("tap list1");
		// The second character has no job level set and gets the second message.
		Assert.True(Shown(DataBaseText.getText("tenshokudekinai2", 0)));
		Assert.Equal("TwnBarSjc", p.gm.windowMode);
		p.Do("tap list2", "wait 1", "tap job1");
		// Tapping job1, its current job, changes nothing; ok is female, so job icons use the job_f
		// names.
		Assert.Equal(("TwnBarSjcScb", 1, "job_f2"), (p.gm.windowMode, ok.job, GameObject.Find("job2").GetComponent<GUITexture>().texture.name));
		p.Do("tap job2", "wait 1");
		// Changing to job 2 sets skill 1100, returns to TwnBar and keeps all three characters.
		Assert.Equal((2, "1100", "TwnBar", 3), (ok.job, ok.setskill[0], p.gm.windowMode, p.gm.playerData.charData.Count(c => c != null)));
		Assert.Equal((6, 6), (ok.hp, ok.sp));
		Assert.NotNull(GameObject.Find("MenuGuild(Clone)"));
	}
}
