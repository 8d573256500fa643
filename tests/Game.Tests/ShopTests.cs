/*
 * Walks the town shop's buy, sell, appraise, gem modify, remove and move screens and its changing
 * room. Shop starts a new game, adds each catalogue id to the bag through addItemData in slots 4,
 * 5, ... and opens the shop. Bag finds an item by that bag number, Rows joins one child label
 * across the visible list rows, and Says matches a text key's first text. Starting money is 500,
 * as the 80 purchase leaving 420 shows.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// A new game, the bag filled with the catalogue ids given (bag 4, 5, ...), then the shop.
	static Play Shop(params string[] ids)
	{
		var p = Play.NewGame();
		foreach (var id in ids) p.gm.playerData.addItemData(DataBase.getItemDataId(id));
		return p.Do("click MenuTown(Clone) buttonShop", "wait 1");
	}

	static bool Says(string key) => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<GUIText>()?.text == DataBaseText.getText(key, 0));
	static string Text(string obj, string child) => GameObject.Find(obj).transform.Find(child).GetComponent<GUIText>().text;
	/// <summary>
	/// Reads list0 to list4 only and skips rows that don't exist, so the result has one entry per
	/// row shown.
	/// </summary>
	static string Rows(string child) => string.Join(",", Enumerable.Range(0, 5).Select(i => GameObject.Find("list" + i)).Where(g => g != null).Select(g => g.transform.Find(child).GetComponent<GUIText>().text));
	/// <summary>
	/// Finds the bag item whose bag value equals the given string.
	/// </summary>
	static ItemData Bag(Play p, string bag) => p.gm.playerData.getItemDataId(bag);

	[Fact]
	public void BuyShowsTheWeaponsAndTakesThePrice()
	{
		var p = Shop();
		var d = p.gm.playerData;
		d.tutorial = 3;
		p.Do("tap button_buy", "wait 1");
		Assert.Equal("TwnShpBim", p.gm.windowMode);
		Assert.Equal("ロッド,ハンマー,斧,弓,魔道書", Rows("name"));
		Assert.Equal("80,120,200,150,180", Rows("price"));
		p.Do("tap list0", "wait 1");
		Assert.Equal("80", Text("MenuItem(Clone)", "price"));
		p.Do("tap button_buy", "wait 1");
		// 500 - 80 = 420; the rod takes bag slot 4, tutorial goes from 3 to 4, and the buy list
		// stays open.
		Assert.Equal((420, "1000", 4, "TwnShpBim"), (d.getMoney(), Bag(p, "4").id, d.tutorial, p.gm.windowMode));
		Assert.NotNull(GameObject.Find("MenuList(Clone)"));

		d.setMoney(100);
		p.Do("tap list1", "wait 1", "tap button_buy", "wait 1");
		// 100 is short of the hammer's 120.
		Assert.True(Says("okanegatarinai"));
		d.setMoney(9999);
		while (d.getItemNum() < 56) d.addItemData(DataBase.getItemDataId("5000"));
		p.Do("tap button_buy", "wait 1");
		Assert.True(Says("nimotsumotenai"));
		// The refusal keeps the money and leaves the item screen open.
		Assert.Equal((9999, "TwnShpBimIib"), (d.getMoney(), p.gm.windowMode));
		p.Do("click MenuItem(Clone) buttonBack", "wait 1", "click MenuList(Clone) buttonBack", "wait 1", "click MenuShop(Clone) buttonBack", "wait 1");
		Assert.Equal("Twn", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
	}

	[Fact]
	public void SellPaysHalfAndKeepsWhatIsWorn()
	{
		var p = Shop("1000", "2000");
		var c = new CharData { id = "1", name = new[] { "A", "A" }, job = 1 };
		p.gm.playerData.charData[0] = p.gm.playerData.teamData[0] = c;
		c.setArm(Bag(p, "5"));
		p.Do("tap button_sell", "wait 1");
		// The sale price is half the shop price: 80 sells for 40.
		Assert.Equal("40,50", Rows("price"));
		p.Do("tap list0", "wait 1", "tap button_sell", "wait 1");
		// Selling slot 4 raises 500 to 540 and empties the slot.
		Assert.Equal((540, null, "TwnShpSim"), (p.gm.playerData.getMoney(), Bag(p, "4"), p.gm.windowMode));
		p.Do("tap list0", "wait 1", "tap button_sell", "wait 1");
		// The worn item in slot 5 is refused, and no money is paid.
		Assert.True(Says("soubiurenai"));
		Assert.Equal((540, "2000"), (p.gm.playerData.getMoney(), Bag(p, "5").id));
	}

	[Fact]
	public void AppraisingCostsATenthAndShowsTheName()
	{
		var p = Shop("1000", "2000");
		// jg 0 marks slot 4 as not appraised: it is listed under a generic name at 8, a tenth of
		// 80.
		Bag(p, "4").jg = 0;
		p.Do("tap button_judge", "wait 1");
		Assert.Equal("TwnShpJim", p.gm.windowMode);
		Assert.Equal(("見知らぬ武器", "8"), (Rows("name"), Rows("price")));
		p.Do("tap list0", "wait 1");
		// 500 - 8 = 492; jg becomes 1 and the real name shows.
		Assert.Equal((492, 1), (p.gm.playerData.getMoney(), Bag(p, "4").jg));
		Assert.Equal(("ロッド", DataBaseText.getText("kanteichokugo", 0)), (Rows("name"), Rows("price")));
		p.Do("tap list0", "wait 1");
		// A second appraisal is refused without charge.
		Assert.True(Says("kanteizumi"));
		Assert.Equal(492, p.gm.playerData.getMoney());
	}

	[Fact]
	public void ModifySetsAGemForItsCostAndRefusesWhatDoesNotFit()
	{
		var p = Shop("1000", "1100", "2000", "6000", "6002", "6002");
		var d = p.gm.playerData;
		// Items 1000 to 6002 take slots 4 to 9, and slot 5 (1100) is set as not appraised.
		Bag(p, "5").jg = 0;
		p.Do("tap button_modify", "wait 1");
		// Only the three non-gem items are listed for modifying.
		Assert.Equal("ロッド,見知らぬ武器,革の鎧", Rows("name"));
		p.Do("tap list1", "wait 1");
		Assert.True(Says("mikanteikaizoumuri"));
		p.Do("tap list2", "wait 1", "tap button_modify", "wait 1");
		// The armour in slot 6 has no gem it can take.
		Assert.True(Says("hougyokunai"));
		p.Do("click MenuItem(Clone) buttonBack", "wait 1", "tap list0", "wait 1", "tap button_modify", "wait 1");
		// The rod's gem list is priced 200, 300, 300.
		Assert.Equal(("TwnShpSmiIicSmo", "200,300,300"), (p.gm.windowMode, Rows("price")));
		d.setMoney(100);
		p.Do("tap list1", "wait 1");
		Assert.True(Says("okanegatarinai"));
		d.setMoney(1000);
		p.Do("tap list1", "wait 1");
		var rod = Bag(p, "4");
		// With 1000, the 6002 gem costs 300 and leaves 700; it fills modify[0], sets atri to 1,
		// and only one of the two 6002 gems is left.
		Assert.Equal(("TwnShpSmiIic", 700, "6002", 1), (p.gm.windowMode, d.getMoney(), rod.modify[0], rod.atri));
		Assert.Equal(1, d.itemData.Count(i => i?.id == "6002"));
		Assert.Equal(("5", "炎の宝玉"), (Text("MenuItem(Clone)", "at"), Text("MenuItem(Clone)", "modify_name0")));
		p.Do("tap button_modify", "wait 1", "tap list1", "wait 1");
		// The second 6002 gem is refused because the attribute is already set.
		Assert.True(Says("zokuseihenkouhuka"));
		p.Do("tap list0", "wait 1");
		// list0 now costs 400, taking 700 to 300, and raises the attack to 8.
		Assert.Equal((300, 8), (d.getMoney(), rod.getAt()));
		for (int i = 2; i < 9; i++) rod.modify[i] = "6000";
		p.Do("tap button_modify", "wait 1");
		// Slots 2 to 8 filled leave no free slot, so modify is refused.
		Assert.True(Says("kaizouakinashi"));
	}

	[Fact]
	public void GemsComeOffOrMoveToAnotherItem()
	{
		var p = Shop("1000", "1500");
		var d = p.gm.playerData;
		Bag(p, "4").modifyItem(DataBase.getItemDataId("6002"));
		// The rod in slot 4 gets 6002 in slot 0 and then 6000 in slot 1.
		Bag(p, "4").modifyItem(DataBase.getItemDataId("6000"));
		p.Do("tap button_modify", "wait 1", "tap list0", "wait 1", "tap button_remove", "wait 1");
		Assert.Equal(("TwnShpSmiIicSro", "炎の宝玉,力の宝玉", "150,100"), (p.gm.windowMode, Rows("name"), Rows("price")));
		p.Do("tap list0", "wait 1");
		// Removing the first gem costs 150 and leaves 350; modify[0] becomes null while 6000 stays
		// at index 1, and atri returns to 0.
		Assert.Equal(("TwnShpSmiIic", 350, null, "6000", 0), (p.gm.windowMode, d.getMoney(), Bag(p, "4").modify[0], Bag(p, "4").modify[1], Bag(p, "4").atri));

		var c = new CharData { id = "1", name = new[] { "A", "A" }, job = 2 };
		d.charData[0] = d.teamData[0] = c;
		c.setArm(Bag(p, "4"));
		p.Do("tap button_extract", "wait 1");
		// Moving gems out of a worn item is refused.
		Assert.True(Says("soubitoridasanai"));
		c.disArm();
		for (int i = 0; i < 9; i++) Bag(p, "5").modify[i] = "6000";
		p.Do("tap button_extract", "wait 1");
		// The bow, the only receiver, is priced 115.
		Assert.Equal(("TwnShpSmiIicSeo", "弓", "115"), (p.gm.windowMode, Rows("name"), Rows("price")));
		p.Do("tap list0", "wait 1");
		Assert.True(Says("kaizouakinashi"));
		// With every slot of the bow full, the move is refused and nothing is charged.
		Assert.Equal(350, d.getMoney());
		// The receiver's own gems stay and the source's go into its free slots.
		Bag(p, "5").modify = new[] { "6000", "6000", null, null, null, null, null, null, null };
		p.Do("tap list0", "wait 1");
		// The move costs 115 (350 to 235) and removes the rod from the bag; the bow's two gems
		// stay, the rod's gem follows, and the null slots add nothing to the joined string.
		Assert.Equal(("TwnShpSmi", 235, null, "600060006000"), (p.gm.windowMode, d.getMoney(), Bag(p, "4"), string.Concat(Bag(p, "5").modify)));
		Assert.Equal("弓", Rows("name"));
	}

	[Fact]
	public void ChangingRoomEquipsATeamMemberButKeepsTheTeam()
	{
		var p = Shop("1000", "2000");
		var d = p.gm.playerData;
		var c = new CharData { id = "1", name = new[] { "A", "A" }, job = 2, pos = 0 };
		c.hp = c.getMaxHp();
		d.charData[0] = d.teamData[0] = c;
		d.tutorial = 4;
		p.Do("tap button_changingroom", "wait 1");
		Assert.Equal(("TwnShpSei", "A"), (p.gm.windowMode, Rows("name")));
		p.Do("tap list0", "wait 1", "tap button_teamout", "wait 1", "tap button_changeskill", "wait 1", "tap skillinfo1", "wait 1");
		// The leave button and an empty skill slot each play SE:ng here, and c stays in team slot
		// 0.
		Assert.Equal(("TwnShpSeiIch", c, 2), (p.gm.windowMode, d.teamData[0], p.log.Count(l => l == "SE:ng")));
		p.Do("tap button_changeequip", "wait 1", "tap eqinfo0", "wait 1");
		// Only bare hands and the rod fit job 2's weapon slot.
		Assert.Equal(("TwnShpSeiIchEim", "素手,ロッド"), (p.gm.windowMode, Rows("name")));
		p.Do("tap list1", "wait 1", "tap button_equip", "wait 1");
		// Equipping the rod sets eq[0] to "4" and the rod's chara to "1", and tutorial goes from 4
		// to 5.
		Assert.Equal(("4", "1", 5, "E"), (c.eq[0], Bag(p, "4").chara, d.tutorial, Text("MenuItem(Clone)", "equip")));
		p.Do("click MenuItem(Clone) buttonBack", "wait 1", "click MenuList(Clone) buttonBack", "wait 1");
		Assert.Equal(("TwnShpSeiIch", "ロッド"), (p.gm.windowMode, Text("eqinfo0", "name")));
	}
}
