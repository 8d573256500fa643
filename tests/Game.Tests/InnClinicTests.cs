/*
 * Checks the inn's stay and storage screens and the clinic's cure list. Member puts a character of
 * a given level into the same slot of charData and teamData without setting HP, so members start
 * at 0. Item fetches catalogue item 1000 and sets its bag number, for filling bag and storage
 * slots. Shown here takes a text key and compares against that key's first text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InnClinicTests
{
	/// <summary>
	/// Looks up the key's text at index 0 and matches it exactly against the active GUITexts.
	/// </summary>
	static bool Shown(string key) => Engine.SceneObjects().Any(g => g.activeInHierarchy && g.GetComponent<GUIText>()?.text == DataBaseText.getText(key, 0));

	/// <summary>
	/// Reads the named child label of list row i.
	/// </summary>
	static string Row(int i, string child) => GameObject.Find("list" + i).transform.Find(child).GetComponent<GUIText>().text;

	static ItemData Item(int bag)
	{
		var i = DataBase.getItemDataId("1000");
		i.bag = "" + bag;
		return i;
	}

	static CharData Member(gmScript gm, int slot, int lv)
	{
		// hp is left unset, and the stay test reads it as 0 for members the inn skips.
		var c = new CharData { id = "" + (slot + 1), name = new[] { "M" + slot, "M" + slot }, job = 1, lv = lv, pos = slot };
		gm.playerData.charData[slot] = gm.playerData.teamData[slot] = c;
		return c;
	}

	[Fact]
	public void StayHealsLevelsAndShowsLevelUpListOnce()
	{
		var p = Play.NewGame();
		var a = Member(p.gm, 0, 1);
		var b = Member(p.gm, 1, 1);
		a.charexp = b.charexp = 100;
		// With status 1 on both, the stay shows daremoinai and changes nothing: level 1, HP 0.
		a.status[1] = b.status[1] = 1;
		p.Do("click MenuTown(Clone) buttonInn", "wait 1", "click MenuInn(Clone) buttonStay", "wait 400");
		Assert.True(Shown("daremoinai"));
		Assert.Equal(("TwnInn", 1, 0), (p.gm.windowMode, a.lv, a.hp));
		a.status[1] = 0;
		a.hp = 1;
		// With a's status cleared and 1 HP, the next stay heals and levels it.
		p.Do("click MenuInn(Clone) buttonStay", "wait 400");
		Assert.Equal("TwnInnLup", p.gm.windowMode);
		Assert.Equal((2, a.getMaxHp(), a.getMaxSp()), (a.lv, a.hp, a.sp));
		// b keeps status 1, so its level and HP stay the same.
		Assert.Equal((1, 0), (b.lv, b.hp));
		Assert.Equal("M0", Row(0, "name"));
		Assert.NotNull(GameObject.Find("list0").transform.Find("lvup").GetComponent<GUITexture>().texture);
		// The level-up list holds only a's row.
		Assert.Null(GameObject.Find("list1"));
		p.Do("click MenuList(Clone) buttonBack", "wait 5");
		Assert.Equal("TwnInn", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuInn(Clone)"));
		Assert.Null(GameObject.Find("MenuList(Clone)"));
	}

	[Fact]
	public void StorageDepositsAndTakesBackWithinLimits()
	{
		var p = Play.NewGame();
		var pd = p.gm.playerData;
		foreach (var id in new[] { "1000", "1100", "1200" }) pd.addItemData(DataBase.getItemDataId(id));
		// The three items take bag slots 4 to 6; marking slot 4 as worn by chara "9" makes it
		// refused for storage.
		pd.itemData[4].chara = "9";
		p.Do("click MenuTown(Clone) buttonInn", "wait 1", "click MenuInn(Clone) buttonStock", "wait 1", "tap list0");
		Assert.True(Shown("soubiirenai"));
		// Two taps on list1 store 1100 and then 1200, since the list closes up after each deposit.
		p.Do("tap list1", "tap list1");
		Assert.Equal(new[] { "1100", "1200" }, pd.kinkoData.Where(i => i != null).Select(i => i.id));
		Assert.Equal(new[] { "1000" }, pd.itemData.Skip(4).Where(i => i != null).Select(i => i.id));
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "click MenuInn(Clone) buttonTake", "wait 1", "tap list0");
		// Taking list0 back returns 1100 to the bag.
		Assert.Equal(new[] { "1000", "1100" }, pd.itemData.Skip(4).Where(i => i != null).Select(i => i.id));
		// Slots 6 to 59 filled leave the bag full, so taking is refused and one item stays in
		// storage.
		for (int i = 6; i < 60; i++) pd.itemData[i] = Item(100 + i);
		p.Do("tap list0");
		Assert.True(Shown("bagover"));
		Assert.Single(pd.kinkoData, i => i != null);
		// Storage slots 1 to 59 filled, with 1200 at 0, leave no room, so depositing 1100 from
		// slot 5 is refused.
		for (int i = 1; i < 60; i++) pd.kinkoData[i] = Item(200 + i);
		p.Do("click MenuList(Clone) buttonBack", "wait 1", "click MenuInn(Clone) buttonStock", "wait 1", "tap list1");
		Assert.True(Shown("kinkoover"));
		Assert.Equal("1100", pd.itemData[5].id);
	}

	[Fact]
	public void ClinicPricesAndCuresTheTeam()
	{
		var p = Play.NewGame();
		p.gm.playerData.tutorial = 15;
		var a = Member(p.gm, 0, 3);
		Member(p.gm, 1, 2).hp = 5;
		a.status[1] = a.status[2] = 1;
		p.Do("click MenuTown(Clone) buttonClinic", "wait 1");
		// Entering the clinic with tutorial 15 advances it to 16.
		Assert.Equal(16, p.gm.playerData.tutorial);
		p.Do("click MenuClinic(Clone) buttonCure", "wait 1");
		// a, at level 3 with two statuses, costs 60; the level-2 member with no status costs 0.
		Assert.Equal(("60", "0"), (Row(0, "price"), Row(1, "price")));
		p.Do("tap list1");
		Assert.True(Shown("chiryouiranai"));
		p.gm.playerData.setMoney(59);
		p.Do("tap list0");
		// 59 is one short of 60, and the status stays.
		Assert.True(Shown("okanegatarinai"));
		Assert.Equal(1, a.status[1]);
		p.gm.playerData.setMoney(100);
		p.Do("tap list0");
		// Paying 60 from 100 leaves 40, clears both statuses and sets HP to 1.
		Assert.Equal((40, 0, 0, 1), (p.gm.playerData.getMoney(), a.status[1], a.status[2], a.hp));
		Assert.Equal("0", Row(0, "price"));
		p.Do("click MenuList(Clone) buttonBack", "wait 1");
		Assert.Equal("TwnCln", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuClinic(Clone)"));
	}
}
