using UnityEngine;
using Xunit;

/// <summary>The data rules the screens rest on: levels, stats with equipment, equipping, gems and
/// their costs, the bag and money. Figures come from src/Resources (DataJob, DataItem).</summary>
public class DataRulesTests
{
	// A GameManager whose bag holds the four "nothing" items (bag 0-3) and the catalogue items given.
	static PlayerData Player(params string[] ids)
	{
		Engine.Reset();
		var p = new PlayerData { itemData = new ItemData[10], kinkoData = new ItemData[4], charData = new CharData[4], teamData = new CharData[4] };
		for (int i = 0; i < 4; i++) { p.itemData[i] = DataBase.getItemDataId("000" + i); p.itemData[i].bag = "" + i; }
		foreach (var id in ids) p.addItemData(DataBase.getItemDataId(id));
		new GameObject("GameManager").AddComponent<gmScript>().playerData = p;
		return p;
	}

	static CharData Member(PlayerData p, int job) => p.charData[0] = new CharData { id = "7", job = job };

	[Fact]
	public void LevelsRiseAsFarAsTheExperienceAllowsAndHpSpStayInRange()
	{
		var c = new CharData { job = 1, charexp = 100 + 200 + 50 };	// lv 1→2 takes 100, 2→3 takes 200
		Assert.Equal(2, c.upLevel());
		Assert.Equal(3, c.getLv());
		Assert.Equal(50, c.charexp);
		Assert.Equal(0, c.upLevel());
		c.lv = 49; c.charexp = 1000000;
		Assert.Equal(1, c.upLevel());
		Assert.Equal(50, c.getLv());

		var w = new CharData { job = 1, lv = 2 };	// warrior: 12 HP and 2 SP a level
		w.setHp(99); w.setSp(-3);
		Assert.Equal(24, w.getHp());
		Assert.Equal(0, w.sp);
		w.setSp(3);
		Assert.Equal(3, w.getSp());
	}

	[Fact]
	public void JobLevelsAreKeptByJobAndTeachTheJobsSkills()
	{
		var c = new CharData { job = 3 };	// priest learns 1201 at job level 2, 1202 at 3
		c.jobexp[3] = 49;
		Assert.Equal(0, c.upJobLevel());
		c.jobexp[3] = 50 + 100;
		Assert.Equal(2, c.upJobLevel());	// 2: raised and a skill learned
		Assert.Equal(3, c.getJobLv());
		Assert.Equal(new string[] { null, "1201", "1202", null }, c.skill[0..4]);
		c.jobexp[3] = 150;
		Assert.Equal(1, c.upJobLevel());	// raised, nothing left to learn
		c.job = 1;
		Assert.Equal(1, c.getJobLv());
		Assert.Equal(50, c.getNextJobExp());
	}

	[Fact]
	public void StatsAddJobLevelAndWhatIsWorn()
	{
		var p = Player("1100", "2000", "4000");	// hammer at 9, leather armour df 5, charm
		var c = Member(p, 1);	// warrior str 8 vit 7, level 1
		Assert.Equal(9, c.getAt());
		c.setArm(p.getItemDataId("4"));
		c.setArm(p.getItemDataId("5"));
		c.setArm(p.getItemDataId("6"));
		p.getItemDataId("4").quality = 2;
		p.getItemDataId("4").modifyItem(DataBase.getItemDataId("6000"));	// power gem at 3
		Assert.Equal(9 + 9 + 2 + 3, c.getAt());
		Assert.Equal(8 + 5, c.getDf());
		Assert.Equal(3 + 1 + 2, c.getSpr());
		Assert.Equal(10, c.getResist2(1));

		var slime = DataBase.getEnemyData("1000");	// an enemy: own figures, job 0
		Assert.Equal(4 + 1, slime.getStr());
		Assert.Equal(12, slime.getMaxHp());
		slime.setHp(0);
		Assert.Equal(12, DataBase.getEnemyData("1000").getHp());	// each lookup is a fresh copy
	}

	[Fact]
	public void EquippingFreesTheSlotAndTwoHandedItemsTheOtherHand()
	{
		var p = Player("1100", "3000", "1200");	// hammer 4, shield 5, axe 6 (two-handed)
		var c = Member(p, 1);
		c.setArm(p.getItemDataId("4"));
		c.setArm(p.getItemDataId("5"));
		Assert.Equal(new[] { "4", "5", "2", "3" }, c.eq);
		Assert.Equal("7", p.getItemDataId("5").chara);
		c.setArm(p.getItemDataId("6"));
		Assert.Equal(new[] { "6", "1", "2", "3" }, c.eq);
		Assert.Equal("-1", p.getItemDataId("4").chara);
		Assert.Equal("-1", p.getItemDataId("5").chara);
		c.setArm(p.getItemDataId("5"));	// a shield puts the axe down
		Assert.Equal(new[] { "0", "5", "2", "3" }, c.eq);
		Assert.Equal("-1", p.getItemDataId("6").chara);
		c.setArm(p.getItemDataId("1"));	// "nothing" is never marked worn
		Assert.Equal(("1", "-1"), (c.eq[1], p.getItemDataId("1").chara));
		c.setArm(p.getItemDataId("6"));
		c.disArm();
		Assert.Equal(new[] { "0", "1", "2", "3" }, c.eq);
		Assert.All(p.itemData, i => Assert.True(i == null || i.chara == "-1"));
	}

	[Fact]
	public void GemsFillFreeSlotsAndSetTheCosts()
	{
		var rod = DataBase.getItemDataId("1000");	// at 4, price 80
		var power = DataBase.getItemDataId("6000");	// at 3, price 200
		var fire = DataBase.getItemDataId("6002");	// at 1, fire resist 10, element 1, price 300
		Assert.Equal(200, rod.getModifyCost(power));
		rod.modifyItem(power);
		Assert.Equal(600, rod.getModifyCost(fire));	// doubles with one gem set
		rod.modifyItem(fire);
		Assert.Equal(new[] { "6000", "6002", null }, rod.modify[0..3]);
		Assert.Equal(1, rod.atri);
		Assert.Equal(4 + 3 + 1, rod.getAt());
		Assert.Equal(10, rod.getResist1(1));
		Assert.Equal(150, rod.getRemoveCost(fire));
		Assert.Equal(180 / 10 + 100 + 150, rod.getExtractCost(DataBase.getItemDataId("1600")));

		var copy = rod.getClone();
		copy.removeItem("6002");
		Assert.Equal(0, copy.atri);
		Assert.Equal(new[] { "6000", null }, copy.modify[0..2]);
		Assert.Equal("6002", rod.modify[1]);
		rod.quality = 3;
		Assert.Equal("Rod+3", rod.getName(1));
		Assert.Equal(4 + 3 + 3 + 1, rod.getAt());
		Assert.Equal(400, rod.getNextExp());
		Assert.Equal(0, DataBase.getItemDataId("5000").getNextExp());
	}

	[Fact]
	public void TheBagTakesCopiesUnderUnusedIdsAndDeletesById()
	{
		var p = Player("5000", "5001");
		var herb = DataBase.getItemDataId("5000");
		p.addItemData(herb);
		Assert.NotSame(herb, p.itemData[6]);
		Assert.Equal(new[] { "4", "5", "6" }, new[] { p.itemData[4].bag, p.itemData[5].bag, p.itemData[6].bag });
		p.kinkoData[0] = p.getItemDataId("5").getClone();	// stored, as the inn does
		p.delItemData("5");
		p.delItemData("4");
		Assert.Null(p.getItemDataId("4"));
		Assert.Equal(1, p.getItemNum());
		p.itemData[4] = p.itemData[6]; p.itemData[6] = null;	// packed, as gmScript.sortItemData does
		p.addItemData(herb);
		p.addItemData(herb);
		Assert.Equal(new[] { "6", "4", "7" }, new[] { p.itemData[4].bag, p.itemData[5].bag, p.itemData[6].bag });
		p.delKinkoData("5");
		Assert.Null(p.kinkoData[0]);
		for (int i = 0; i < 5; i++) p.addItemData(herb);
		Assert.Equal(6, p.getItemNum());	// slots 4-9 full, the rest is dropped
		p.teamData[0] = p.teamData[2] = new CharData();
		Assert.Equal(20, p.getTeamItemRemitNum());
	}

	[Fact]
	public void MoneyIsKeptWithinZeroAndTheCap()
	{
		var p = new PlayerData { money = -150 };
		Assert.Equal(-150, p.getMoney());	// read as saved, so that the title can repair it
		p.changeMoney(500);
		p.changeMoney(-200);
		Assert.Equal(150, p.getMoney());
		p.changeMoney(-1000);
		Assert.Equal(0, p.getMoney());
		p.setMoney(99999999);
		p.changeMoney(1);
		Assert.Equal(99999999, p.getMoney());
	}
}
