/*
 * Battle tests driven through Play: Fight starts a new game with n job-1 members, takes one
 * dungeon step that meets enemies and swaps in the listed enemy ids. Each test taps battle
 * buttons, waits frames and checks windowMode, btlScript.actionchar for whose turn it is, HP and
 * the objects left in the scene. The alias makes Random mean UnityEngine.Random, not
 * System.Random, for the escape test's seeding.
 */
using Random = UnityEngine.Random;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	// A new game, n warriors through the gate, and a step that meets the given enemies.
	static Play Fight(int n, params string[] enemies)
	{
		var p = Play.NewGame();
		var d = p.gm.playerData;
		for (int i = 0; i < n; i++)
		{
			// Ids run "1", "2" and so on; hp starts at the maximum so later asserts can count
			// damage from getMaxHp.
			var c = new CharData { id = "" + (i + 1), name = new[] { "C" + i, "C" + i }, job = 1, pos = 0 };
			c.hp = c.getMaxHp();
			d.charData[i] = d.teamData[i] = c;
		}
		p.Do("click MenuTown(Clone) buttonGate", "wait 60");
		d.downEncount = -100;
		p.Do("click MenuDungeon(Clone) buttonStep");
		Assert.NotNull(d.enemyData[0]);
		for (int i = 0; i < 4; i++)
		{
			// Slots past the given ids are set to null, so Fight(1, "1000") leaves a single enemy,
			// in slot 0.
			d.enemyData[i] = i < enemies.Length ? DataBase.getEnemyData(enemies[i]) : null;
			if (i < enemies.Length) d.enemyData[i].obj = "EnemyChar" + i;
		}
		return p.Do("wait 1");
	}

	/// <summary>
	/// The marker's y: 455 on the first member's turn and 435 on the second's in the first test.
	/// </summary>
	static float Mark() => GameObject.Find("MarkInfo(Clone)").GetComponent<GUITexture>().pixelInset.y;

	[Fact]
	public void FightTurnsEnemiesDefendAndWin()
	{
		var p = Fight(2, "1000", "1000");
		var d = p.gm.playerData;
		var (a, b, e0, e1) = (d.teamData[0], d.teamData[1], d.enemyData[0], d.enemyData[1]);
		var btl = p.Find<btlScript>("Battle(Clone)");
		Assert.Equal("Btl", p.gm.windowMode);
		Assert.Same(a, btl.actionchar);
		Assert.NotNull(GameObject.Find("iconYubi(Clone)"));
		Assert.Equal(455f, Mark());
		p.Do("tap button_damage", "wait 1");
		Assert.True(e0.hp < e0.getMaxHp());
		Assert.Equal(e1.getMaxHp(), e1.hp);
		Assert.Same(b, btl.actionchar);
		Assert.Equal(435f, Mark());

		// With a down the enemies can only hit b: defending, half; a round later, in full.
		a.status[1] = 1;
		b.lv = 10;
		b.hp = b.getMaxHp();
		e0.str = e1.str = 20;
		int full = e0.getAt() - b.getDf() / 2;
		p.Do("tap button_defense", "wait 1");
		// Defending halves each of the two hits, with integer division leaving the remainder to
		// the enemy: full 9 gives 9 - 4 = 5 a hit, 10 in all.
		Assert.Equal(b.getMaxHp() - 2 * (full - full / 2), b.hp);
		Assert.Same(b, btl.actionchar);
		Assert.Equal("ijou1", p.Find<GUITexture>("baloonteam0").texture.name);
		Assert.Equal(b.hp + "/" + b.getMaxHp(), p.Find<GUIText>("CharHp1").text);
		int hp = b.hp;
		// This attack leaves e0 with status[1] set, so only e1 strikes back, in full now that b is
		// not defending.
		p.Do("tap button_damage", "wait 1");
		Assert.Equal(1, e0.status[1]);
		Assert.Equal(hp - full, b.hp);

		int money = d.getMoney();
		p.Do("tap button_damage", "wait 1");
		// Only b earns: 20 experience and 20 in job 1, while a, who is down, gets none; the win
		// pays 10 money.
		Assert.Equal(("Dgn", 20, 20, 0), (p.gm.windowMode, b.charexp, b.jobexp[1], a.charexp));
		Assert.Equal(money + 10, d.getMoney());
		Assert.NotNull(GameObject.Find("MenuDungeon(Clone)"));
		Assert.Null(GameObject.Find("Battle(Clone)"));
		Assert.Null(GameObject.Find("MarkInfo(Clone)"));
	}

	[Fact]
	public void SkillsPositionAndAimedWeapon()
	{
		var p = Fight(2, "1000", "1000");
		var d = p.gm.playerData;
		var (a, b, e1) = (d.teamData[0], d.teamData[1], d.enemyData[1]);
		var btl = p.Find<btlScript>("Battle(Clone)");
		foreach (var e in d.enemyData.Take(2)) e.hp = e.mhp = 200;
		a.status[8] = 1;
		// With a's status[8] set the skill command is refused with SE:ng and the battle menu stays
		// up.
		p.Do("tap button_useskill", "wait 1");
		Assert.Contains("SE:ng", p.log);
		Assert.Equal("Btl", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuBattle(Clone)"));

		a.status[8] = 0;
		a.setskill[0] = "1000";
		a.lv = 5;
		a.sp = 10;
		p.Do("tap button_useskill", "wait 1", "tap list0", "wait 1");
		Assert.Equal("BtlUskSse", p.gm.windowMode);
		p.Do("tap enemy1", "wait 2");
		Assert.True(e1.hp < 200);
		// The skill cost 3 SP, from 10 to 7.
		Assert.Equal(7, a.sp);
		Assert.Same(b, btl.actionchar);

		Assert.Equal("pos_back", p.Find<GUITexture>("button_pos").texture.name);
		// Moving b to the back uses b's turn: b.pos becomes 1, TeamChar1 drops to y -1 and a acts
		// next.
		p.Do("tap button_pos", "wait 1");
		Assert.Equal((1, -1f), (b.pos, GameObject.Find("TeamChar1").transform.position.y));
		Assert.Same(a, btl.actionchar);

		// A bow aims: the picker lists the living enemies; back returns to the command menu.
		d.addItemData(DataBase.getItemDataId("1500"));
		a.eq[0] = "4";
		d.enemyData[0].status[1] = 1;
		int hp = e1.hp;
		p.Do("tap button_damage", "wait 1");
		Assert.Equal("BtlSde", p.gm.windowMode);
		Assert.Null(GameObject.Find("enemy0"));
		p.Do("click MenuEnemy(Clone) buttonBack", "wait 1");
		Assert.Equal("Btl", p.gm.windowMode);
		p.Do("tap button_damage", "wait 1", "tap enemy1", "wait 1");
		Assert.True(e1.hp < hp);
		Assert.Same(b, btl.actionchar);
	}

	[Fact]
	public void ItemsInBattleAndTheDefendLine()
	{
		var p = Fight(2, "1000", "1000");
		var d = p.gm.playerData;
		var (a, b, e1) = (d.teamData[0], d.teamData[1], d.enemyData[1]);
		var btl = p.Find<btlScript>("Battle(Clone)");
		string Line() => p.Find<GUIText>("text1").text;
		foreach (var e in d.enemyData.Take(2)) e.hp = e.mhp = 200;
		foreach (var id in new[] { "5000", "1500" }) d.addItemData(DataBase.getItemDataId(id));
		b.setArm(d.getItemDataId("5"));
		a.hp = 2;
		p.Do("tap button_item", "wait 1");
		Assert.Equal("BtlUim", p.gm.windowMode);
		p.Do("tap list0", "wait 1", "tap list0", "wait 1");
		// The first list0 picks the herb and the second picks a: 2 + 10 = 12, a's maximum; bag id
		// 4 is used up and b acts next.
		Assert.Equal((12, null, b), (a.hp, d.getItemDataId("4"), btl.actionchar));
		Assert.Equal(("C0 HP+10", "12/12"), (Line(), p.Find<GUIText>("CharHp0").text));

		// The worn bow's skill aims through the enemy picker, and the bow stays.
		p.Do("tap button_item", "wait 1", "tap list0", "wait 1");
		Assert.Equal("BtlUimSse", p.gm.windowMode);
		p.Do("tap enemy1", "wait 1");
		Assert.True(e1.hp < 200);
		// The turn is back with a after b's item skill.
		Assert.Equal(("1500", a), (d.getItemDataId("5").id, btl.actionchar));
		p.Do("tap button_defense", "wait 1");
		Assert.Equal("C0 " + DataBase.getSkillDataId("0900").text[0], Line());
	}

	[Fact]
	public void EscapeChanceFallsWithEachFailedTry()
	{
		var p = Fight(1, "1000");
		var d = p.gm.playerData;
		// Seed returns the first seed from 0 to 999 whose first Range(0, 100) draw meets the
		// condition, so InitState with it sets the next roll.
		int Seed(System.Func<int, bool> roll) => Enumerable.Range(0, 1000).First(s => { Random.InitState(s); return roll(Random.Range(0, 100)); });
		// A roll of 60 or more fails the first try, 40 to 59 fails the second, and one under 20
		// escapes on the third.
		Random.InitState(Seed(r => r >= 60));
		p.Do("tap button_escape", "wait 1");
		Assert.Equal((1, "Btl"), (d.escapenum, p.gm.windowMode));
		Assert.Equal(d.teamData[0].getMaxHp() - 1, d.teamData[0].hp);
		Random.InitState(Seed(r => r >= 40 && r < 60));
		p.Do("tap button_escape", "wait 1");
		Assert.Equal(2, d.escapenum);
		Random.InitState(Seed(r => r < 20));
		p.Do("tap button_escape", "wait 1");
		Assert.Equal("Dgn", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuDungeon(Clone)"));
		Assert.Null(GameObject.Find("Battle(Clone)"));
	}

	[Fact]
	public void ResearchShowsTheEnemyAndCancelResumes()
	{
		var p = Fight(1, "1001");
		var a = p.gm.playerData.teamData[0];
		a.setskill[0] = "1301";
		a.sp = 5;
		p.Do("tap button_useskill", "wait 1", "tap list0", "wait 1", "tap enemy0", "wait 2");
		// The research panel shows the enemy's figures, one child per field, with an enemy skill
		// under skillinfo1; the battle menu is hidden meanwhile.
		var panel = GameObject.Find("MenuReasearch(Clone)").transform;
		string Text(Transform t, string n) => t.Find(n).GetComponent<GUIText>().text;
		Assert.Equal(("大コウモリ", "16/16", "7", "5", "50"), (Text(panel, "name"), Text(panel, "hp"), Text(panel, "str"), Text(panel, "df"), Text(panel, "wing")));
		Assert.Equal("毒の刃", Text(panel.Find("skillinfo1"), "name"));
		Assert.Null(GameObject.Find("MenuBattle(Clone)"));
		p.Do("tap button_cancel", "wait 1");
		Assert.Null(GameObject.Find("MenuReasearch(Clone)"));
		Assert.Equal("Btl", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuBattle(Clone)"));
	}

	[Fact]
	public void KeypadFromBattleAndLosingCarriesToTown()
	{
		var p = Fight(1, "1000");
		// Five taps on code open the keypad in mode BtlCod; its cancel returns to the battle menu.
		for (int i = 0; i < 5; i++) p.Do("tap code");
		Assert.Equal("BtlCod", p.gm.windowMode);
		p.Do("wait 1", "click MenuCode(Clone) cancel", "wait 1");
		Assert.Equal("Btl", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("MenuBattle(Clone)"));

		// At 1 HP the defending member loses; 60 frames later the game is in town, placeData[0] is
		// -1 and tutorial has gone from 14 to 15.
		p.gm.playerData.teamData[0].hp = 1;
		p.gm.playerData.tutorial = 14;
		p.Do("tap button_defense", "wait 60");
		Assert.Equal(("Twn", -1, 15), (p.gm.windowMode, p.gm.playerData.placeData[0], p.gm.playerData.tutorial));
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
		Assert.Null(GameObject.Find("Battle(Clone)"));
	}
}
