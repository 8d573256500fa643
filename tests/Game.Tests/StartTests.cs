/*
 * Checks a fresh start and resuming a saved game. The second test breaks a new game's data on
 * purpose, saves it, passes the prefs file to a new Play, and checks that loading repairs each
 * broken field and resumes in the dungeon.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void NewGameStartsInTown()
	{
		var p = Play.NewGame();
		Assert.Equal("Twn", p.gm.windowMode);
		Assert.NotNull(GameObject.Find("Town(Clone)"));
		Assert.NotNull(GameObject.Find("MenuTown(Clone)"));
		Assert.Contains("SE:start", p.log);
		Assert.Equal(1, p.gm.playerData.tutorial);
		// Every fixed chest has its item list on a new game.
		Assert.All(p.gm.playerData.fixChest, c => Assert.NotNull(c.itemdata));
		// Each sound effect's object goes after its time; the scene's SE stays.
		p.Do("wait 130");
		// Names are sorted before comparing, so the order the objects were made in doesn't matter.
		Assert.Equal(new[] { "BGM(Clone)", "SE" }, Engine.SceneObjects().Where(g => g.GetComponent<AudioSource>() != null).Select(g => g.name).Order());
	}

	[Fact]
	public void SavedGameIsRepairedAndResumesInDungeon()
	{
		var d = Play.NewGame().gm.playerData;
		// Negative money loads back as 150.
		d.money = -150;
		d.itemData[4] = DataBase.getItemDataId("1000");
		// A "+N" suffix is taken off the name and becomes quality: "Sword+3" gives "Sword" and 3.
		d.itemData[4].name = new[] { "Sword+3", "Sword+3" };
		d.kinkoData[0] = DataBase.getItemDataId("1100");
		d.kinkoData[0].name = new[] { "Axe+12", "Axe+12" };
		d.fixChest[1] = null;
		// Nulled automap entries are rebuilt on load.
		d.automap[1] = d.automap_onetime[0] = d.automap_mark[1] = null;
		d.placeData = new[] { 0, 0, 19, 10 };
		d.dungeonChest = new[] { d.fixChest[0] };
		GameObject.Find("GameManager").GetComponent<gmScript>().SavePlayerdata();
		var p = new Play(File.ReadAllText(PlayerPrefs.FilePath))
			.Do("wait 400", "click Title(Clone) touchstart", "click Title(Clone) touchstart", "wait 100");
		var s = p.gm.playerData;
		Assert.Equal(150, s.getMoney());
		Assert.Equal(("Sword", 3), (s.itemData[4].name[0], s.itemData[4].quality));
		Assert.Equal(("Axe", 12), (s.kinkoData[0].name[0], s.kinkoData[0].quality));
		Assert.Equal(0, s.fixChest[1].itemdata[1].jg);
		// A rebuilt map has 400 cells, a 20 by 20 grid, with its dungeon and floor set.
		Assert.Equal(400, s.automap[1].maprecord.Length);
		Assert.Equal((0, 1), (s.automap[1].dungeon, s.automap[1].floor));
		Assert.NotNull(s.automap_onetime[0]);
		Assert.NotNull(s.automap_mark[1]);
		Assert.Equal("Dgn", p.gm.windowMode);
		// The current chest still refers to the same object as fixChest[0].
		Assert.Same(s.fixChest[0], s.dungeonChest[0]);
		// SE:start is logged once.
		Assert.Single(p.log, "SE:start");
	}
}
