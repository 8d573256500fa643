/*
 * Drives the game through scripted clicks, taps and frame waits to check the dungeon: walking in
 * from the gate, the automap and map screen, opening chests, traps, and event-item cells. Each
 * test builds its party with InDungeon and moves forward with Step. Assertions read state straight
 * off the game manager's player data and the scene's objects, so they depend on the command
 * strings, object names and frame counts the game uses. A step lowers the row held in placeData[2]
 * by one, so most setups reset that row to reach a chosen cell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DungeonTests
{
	/// <summary>
	/// True when any active object in the scene has a GUIText whose text equals the string exactly;
	/// a hidden object counts as not shown.
	/// </summary>
	static bool Shown(string text) => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<GUIText>()?.text == text);

	// A new game with a team of the given jobs, through the town's gate; no encounters.
	static Play InDungeon(params int[] jobs)
	{
		var p = Play.NewGame();
		for (int i = 0; i < jobs.Length; i++)
		{
			// Ids start at "1" for slot 0, and both name entries hold the same placeholder.
			var c = new CharData { id = "" + (i + 1), name = new[] { "C" + i, "C" + i }, job = jobs[i], pos = 0 };
			// Starts each member at full HP, which the trap test later compares against getMaxHp.
			c.hp = c.getMaxHp();
			// One object goes into both arrays, so a change made through either one reaches the
			// same character.
			p.gm.playerData.charData[i] = p.gm.playerData.teamData[i] = c;
		}
		// Sixty frames let the gate transition finish before any state is read.
		p.Do("click MenuTown(Clone) buttonGate", "wait 60");
		// Set after entering, before the first step; the helper relies on this value to keep
		// encounters away.
		p.gm.playerData.downEncount = 100;
		return p;
	}

	/// <summary>
	/// Queues n presses of the step button, then one frame so the last step settles; for example,
	/// Step(p, 3) sends three clicks and "wait 1" and returns p for chaining.
	/// </summary>
	static Play Step(Play p, int n) => p.Do(Enumerable.Repeat("click MenuDungeon(Clone) buttonStep", n).Append("wait 1").ToArray());

	[Fact]
	public void GateWalkRecordsTheMapAndBackToTown()
	{
		var p = InDungeon(1);
		var d = p.gm.playerData;
		Assert.Equal("Dgn", p.gm.windowMode);
		// Index 2 is the row and index 3 the column; the row starts at 19 and index 0 becomes -1
		// back in town.
		Assert.Equal(new[] { 0, 0, 19, 10 }, d.placeData);
		Assert.Null(GameObject.Find("Town(Clone)"));
		Assert.NotNull(GameObject.Find("Dungeon(Clone)"));
		Assert.NotNull(GameObject.Find(d.teamData[0].obj));
		Assert.NotNull(GameObject.Find("MenuDungeon(Clone)").transform.Find("camp"));
		// The gate fills three chests, and returning to town sets the array back to null.
		Assert.Equal(3, d.dungeonChest.Length);
		Assert.True(Shown("始まりの洞窟") && Shown("地下1階"));
		Step(p, 3);
		// Three steps take the row from 19 to 16.
		Assert.Equal(16, d.placeData[2]);
		// maprecord is a 20-wide grid indexed row*20+column, so row 16, column 10 is cell 330;
		// every walked row, the start included, is recorded, and row 15 ahead is not.
		Assert.All(new[] { 19, 18, 17, 16 }, r => Assert.NotNull(d.automap[0].maprecord[r * 20 + 10]));
		// The one-time map also marks the current cell, but it is emptied on the way to town while
		// the lasting automap keeps it.
		Assert.NotNull(d.automap_onetime[0].maprecord[16 * 20 + 10]);
		Assert.Null(d.automap[0].maprecord[15 * 20 + 10]);
		// With tutorial at 14, going back to town advances it to 15.
		d.tutorial = 14;
		p.Do("click MenuDungeon(Clone) buttonTown", "wait 60");
		Assert.Equal(("Twn", 15, -1), (p.gm.windowMode, d.tutorial, d.placeData[0]));
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
		Assert.Null(GameObject.Find("Team(Clone)"));
		Assert.Null(d.dungeonChest);
		Assert.NotNull(d.automap[0].maprecord[16 * 20 + 10]);
		Assert.Null(d.automap_onetime[0].maprecord[16 * 20 + 10]);
	}

	[Fact]
	public void MapShowsWalkedCellsBlinkingPartyNamesAndNearChestsForARanger()
	{
		// Job 4 is the job that sees the nearby chest mark; the leader is switched to job 1 later
		// to show the mark go.
		var p = Step(InDungeon(4), 3).Do("click MenuDungeon(Clone) buttonMap", "wait 1");
		Assert.Equal("DgnMap", p.gm.windowMode);
		Assert.All(new[] { 19, 16 }, r => Assert.NotNull(p.Find<GUITexture>("map" + r + "_10").texture));
		Assert.Null(p.Find<GUITexture>("map15_10").texture);
		var mark = p.Find<GUITexture>("teammark");
		// After three steps the party mark sits at pixel inset (200, 290).
		Assert.Equal((200f, 290f), (mark.pixelInset.x, mark.pixelInset.y));
		// Samples the mark's texture over 24 single frames; because it blinks, some samples are
		// null and some are not.
		var seen = Enumerable.Range(0, 24).Select(i => { p.Do("wait 1"); return mark.texture; }).ToList();
		Assert.Contains(null, seen);
		Assert.Contains(seen, t => t != null);
		Assert.Equal(("始まりの洞窟", "地下1階"), (p.Find<GUIText>("TextDungeon").text, p.Find<GUIText>("TextFloor").text));
		// The chest at row 15 is one row ahead of the party and gets a mark, while mark8_10 stays
		// empty.
		Assert.Equal("mark_chest", p.Find<GUITexture>("mark15_10").texture.name);
		Assert.Null(p.Find<GUITexture>("mark8_10").texture);
		p.gm.playerData.teamData[0].job = 1;
		// Leaving and reopening the map rebuilds the marks for the new job.
		p.Do("click MenuMap(Clone) buttonBack", "wait 1", "click MenuDungeon(Clone) buttonMap", "wait 1");
		Assert.Null(p.Find<GUITexture>("mark15_10").texture);
	}

	[Fact]
	public void ChestOpenersAndLoot()
	{
		// Four steps take the row from 19 to 15, where the first chest opens the screen for
		// choosing who opens it.
		var p = Step(InDungeon(1, 1), 4);
		var d = p.gm.playerData;
		// Status 1 on the second member makes tapping its row show the refusal text.
		d.teamData[1].status[1] = 1;
		Assert.Equal("DgnRmc", p.gm.windowMode);
		Assert.Same(d.dungeonChest[0], p.gm.charangechest);
		p.Do("tap list1", "wait 1");
		Assert.True(Shown(DataBaseText.getText("akerarenai", 0)));
		p.Do("tap list0", "wait 1");
		Assert.Equal(("DgnCim", 14), (p.gm.windowMode, d.tutorial));
		p.Do("tap list1", "wait 1");
		// The second entry is money, and taking it brings the total to 600.
		Assert.Equal(600, d.getMoney());
		// Bag slots 4 to 23 are filled, so the next item is refused, the bag-full text shows and
		// the item stays in the chest.
		for (int i = 4; i < 24; i++) d.itemData[i] = new ItemData { id = "5000", bag = "" + (i + 100) };
		p.Do("tap list0", "wait 1");
		Assert.True(Shown(DataBaseText.getText("bagover", 0)));
		Assert.Equal("5000", p.gm.charangechest.itemdata[0].id);
		for (int i = 4; i < 24; i++) d.itemData[i] = null;
		// With those slots empty again, the same tap moves the item into slot 4.
		p.Do("tap list0", "wait 1");
		Assert.Equal("5000", d.itemData[4].id);
		p.Do("tap list0", "wait 1");
		// Item 7000 goes to eventitemData rather than the bag, so itemData[5] stays empty, and
		// after it every entry in the chest is null.
		Assert.Equal(("7000", null), (d.eventitemData[0].id, d.itemData[5]));
		Assert.All(d.dungeonChest[0].itemdata, Assert.Null);
		d.placeData[2] = 16;
		// Starting from row 16, one step returns to the now empty chest, and the window stays at
		// Dgn.
		Step(p.Do("click MenuList(Clone) buttonBack", "wait 1"), 1);
		Assert.Equal("Dgn", p.gm.windowMode);

		// Six entries: the row tapped on page two is the one taken, and the five left fit on one page.
		p.gm.charangechest.itemdata = new[] { "5000", "1000", "1100", "1200", "1500", "2000" }.Select(DataBase.getItemDataId).ToArray();
		d.placeData[2] = 16;
		// Opens the chest, moves to page two and takes its first row, the sixth entry 2000, which
		// lands in slot 5 because slot 4 holds 5000.
		Step(p, 1).Do("tap list0", "wait 1", "tap button_right", "wait 1", "tap list0", "wait 1");
		Assert.Equal("2000", d.itemData[5].id);
		// Five entries are left, so the page resets to 0 and the right arrow is removed.
		Assert.Equal(("1500", 0, true), (p.gm.charangechest.itemdata[4].id, p.gm.page, GameObject.Find("list0") != null));
		Assert.Null(GameObject.Find("button_right"));
	}

	[Fact]
	public void TrapDisarmFailsWithDamageOrAThiefDoublesDex()
	{
		var p = Step(InDungeon(1, 5), 4);
		var d = p.gm.playerData;
		var chest = d.dungeonChest[0];
		// Trap 1 at level 1000, with seed 1 set just before the roll, gives the failure path
		// checked below.
		chest.trap = 1;
		chest.traplv = 1000;
		p.Do("tap list0", "wait 1");
		Assert.Equal("Dgn", p.gm.windowMode);
		// The chest balloon hangs under the team object.
		Assert.Equal("Team(Clone)", GameObject.Find("Baloon_chest(Clone)").transform.parent.name);
		var balloon = p.Find<Animator>("Baloon_chest(Clone)");
		p.Do("wait 150");
		// After 150 frames the unlock sound has played four times.
		Assert.Equal(4, p.log.Count(l => l == "SE:unlock"));
		// Seeding right before the roll frame fixes its outcome.
		Random.InitState(1);
		p.Do("wait 60");
		Assert.Contains("SE:chestng", p.log);
		Assert.Contains("chest_failed", balloon.played);
		Assert.True(d.teamData[0].hp < d.teamData[0].getMaxHp());
		// The HP label is refreshed in current/max form after the damage.
		Assert.Equal(d.teamData[0].hp + "/" + d.teamData[0].getMaxHp(), p.Find<GUIText>("CharHp0").text);
		p.Do("wait 110");
		Assert.Equal("DgnCim", p.gm.windowMode);
		Assert.Null(GameObject.Find("MenuChest(Clone)"));
		// Once the trap is resolved it is cleared to 0 and the window moves to the chest's item
		// screen.
		Assert.Equal(0, chest.trap);

		// Thief: dex 10 doubled; a roll above 10 would fail without the doubling.
		int seed = Enumerable.Range(0, 100).First(s => { Random.InitState(s); return Random.Range(0, 21) > 10; });
		chest.trap = 1;
		chest.traplv = 21;
		d.placeData[2] = 16;
		// One step from row 16 reaches the chest again, and list1 picks the second member, job 5,
		// to disarm.
		Step(p.Do("click MenuList(Clone) buttonBack", "wait 1"), 1).Do("tap list1", "wait 150");
		Random.InitState(seed);
		p.Do("wait 60");
		Assert.Contains("chest_success", p.Find<Animator>("Baloon_chest(Clone)").played);
		// Success leaves the thief's HP at its maximum.
		Assert.Equal(d.teamData[1].getMaxHp(), d.teamData[1].hp);
		p.Do("wait 110");
		Assert.Equal("DgnCim", p.gm.windowMode);
	}

	[Fact]
	public void AlarmAndTeleporterTrapsCloseTheChestScreen()
	{
		var p = InDungeon(1);
		var chest = p.gm.playerData.dungeonChest[0];
		// Each pair holds the trap and the row expected afterwards: trap 6 ends at row 19 and trap
		// 5 stays at row 15.
		foreach (var (trap, row) in new[] { (6, 19), (5, 15) })
		{
			chest.trap = trap;
			chest.traplv = 1000;
			// The row is reset each pass so four steps reach the chest at row 15.
			p.gm.playerData.placeData[2] = 19;
			Step(p, 4).Do("tap list0", "wait 400");
			Assert.Null(GameObject.Find("MenuChest(Clone)"));
			Assert.Null(GameObject.Find("Baloon_chest(Clone)"));
			Assert.Null(GameObject.Find("MenuList(Clone)"));
			// The teleporter goes back to the dungeon menu, the alarm calls a battle.
			Assert.Equal((trap == 6 ? "Dgn" : "Btl", row, true), (p.gm.windowMode, p.gm.playerData.placeData[2], p.gm.isCommand));
			Assert.Equal(trap == 6, GameObject.Find("MenuDungeon(Clone)") != null);
			Assert.Equal(trap == 5, GameObject.Find("MenuBattle(Clone)") != null);
			// Only the teleporter shows the name of skill 8005.
			Assert.Equal(trap == 6, Shown(DataBase.getSkillDataId("8005").name[0]));
		}
	}

	[Fact]
	public void EventItemOpensTheEventOthersAreRefused()
	{
		var p = InDungeon(1);
		var d = p.gm.playerData;
		// Slot 0 holds 7001, which does not fit this cell; slot 1 holds 7000, which opens it.
		d.eventitemData[0] = DataBase.getItemDataId("7001");
		d.eventitemData[1] = DataBase.getItemDataId("7000");
		d.placeData[2] = 3;
		// One step from row 3 lands on row 2, the event cell, which opens the item choice.
		Step(p, 1);
		Assert.Equal("DgnUei", p.gm.windowMode);
		p.Do("tap list0", "wait 1");
		Assert.True(Shown(DataBaseText.getText("eventchigau", 0)));
		Assert.Equal(0, d.eventflg[1]);
		p.Do("tap list1", "wait 1");
		Assert.Equal(("Dgn", 1), (p.gm.windowMode, d.eventflg[1]));
		// The used key is removed from eventitemData, and its name is shown joined to the open
		// text.
		Assert.Null(d.eventitemData[1]);
		Assert.True(Shown("古い鍵" + DataBaseText.getText("eventopen", 0)));
		d.placeData[2] = 3;
		// With eventflg[1] set, stepping onto the cell again leaves the window at Dgn.
		Step(p, 1);
		Assert.Equal("Dgn", p.gm.windowMode);
		// The Seal Stone opens the floor's last cell and sets the review prompt's flag.
		d.placeData[2] = 1;
		// One step from row 1 reaches row 0, and tapping the first item, 7001, sets eventflg[12].
		Step(p, 1).Do("tap list0", "wait 1");
		Assert.Equal(1, d.eventflg[12]);
	}
}
