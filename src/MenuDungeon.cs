using UnityEngine;

/// <summary>
/// Dungeon menu (menuDungeon[0] / [1], two button layouts): a step, the map, items, skills, the
/// status and the way back to town. The floor has no walls: a step takes the party one row toward
/// row 0.
/// </summary>
public class MenuDungeon : MonoBehaviour {

	private gmScript gmscript;
	private GameObject textbox;

	public GameObject menuMap;
	public GameObject battlePrefab;

	void Awake () {
		GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ().setScaling (gameObject);
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// Made here rather than in Start, so that a screen closing into the dungeon can write into
		// it at once with setTextbox(null, ...).
		textbox = Instantiate (gmscript.winText);
		textbox.transform.parent = gameObject.transform;
		gmscript.setTextbox (textbox, DataBase.getDungeonName (gmscript.playerData.placeData) [gmscript.systemData.language],
			DataBase.getDungeonFloorName (gmscript.playerData.placeData) [gmscript.systemData.language], "");
	}

	void Start () {
		recordMap ();
	}

	/// <summary>
	/// One step: a chest that still holds something opens the opener list, an event not yet
	/// opened the event-item list, otherwise the floor's encounter rate less downEncount (%)
	/// may start a battle.
	/// </summary>
	public void buttonStep () {
		int[] place = gmscript.playerData.placeData;
		FloorData floor = DataBase.dungeonData [place [0]].floorData [place [1]];
		gmscript.playSe ("move");
		if (place [2] > 0) {
			place [2]--;
		}
		recordMap ();

		foreach (ChestData chest in gmscript.playerData.dungeonChest) {
			if (chest.place [0] == place [0] && chest.place [1] == place [1] && chest.place [2] == place [2] && chest.place [3] == place [3]
				&& System.Array.Exists (chest.itemdata, item => item != null)) {
				gmscript.charangechest = chest;
				gmscript.windowMode += "Rmc";
				gmscript.page = 0;
				gmscript.showWindow (gameObject);
				return;
			}
		}
		foreach (FloorEvent ev in floor.events) {
			if (ev.place [0] == place [2] && ev.place [1] == place [3] && gmscript.playerData.eventflg [ev.flag] == 0) {
				gmscript.windowMode += "Uei";
				gmscript.page = 0;
				Instantiate (gmscript.menuList).AddComponent<eventScript> ();
				Destroy (gameObject);
				return;
			}
		}
		if (Random.Range (0, 100) < floor.encount - gmscript.playerData.downEncount) {
			startBattle ();
		}
	}

	/// <summary>
	/// A battle with one to four of the floor's enemies (copies, each on the battle's object
	/// "EnemyChar"+slot); btlScript takes over from this menu.
	/// </summary>
	public void startBattle () {
		int[] place = gmscript.playerData.placeData;
		string[] enemy = DataBase.dungeonData [place [0]].floorData [place [1]].enemy;
		CharData[] enemyData = gmscript.playerData.enemyData = new CharData[4];
		int n = Random.Range (1, enemyData.Length + 1);
		for (int i = 0; i < n; i++) {
			enemyData [i] = DataBase.getEnemyData (enemy [Random.Range (0, enemy.Length)]);
			enemyData [i].obj = "EnemyChar" + i;
		}
		gmscript.windowMode = "Btl";
		Instantiate (battlePrefab);
		Destroy (gameObject);
	}

	public void buttonMap () {
		gmscript.playSe ("touch");
		gmscript.windowMode += "Map";
		Instantiate (menuMap);
		Destroy (gameObject);
	}

	// The bag's items to use, the team list of who uses a skill, and the team's status, each a
	// list on its first page.
	public void buttonItem () {
		openList ("Uim");
	}

	public void buttonSkill () {
		openList ("Ssc");
	}

	public void buttonStatus () {
		openList ("Stc");
	}

	private void openList (string code) {
		gmscript.playSe ("touch");
		gmscript.page = 0;
		gmscript.windowMode += code;
		gmscript.showWindow (gameObject);
	}

	/// <summary>
	/// Back to town. MenuTown.Start clears the trip.
	/// </summary>
	public void buttonTown () {
		gmscript.playSe ("touch");
		gmscript.backTown (gameObject);
	}

	// Records the party's cell in the floor's map and in this trip's (automap index: the floors of
	// the dungeons before, then the floor).
	private void recordMap () {
		int[] place = gmscript.playerData.placeData;
		int index = place [1];
		for (int i = 0; i < place [0]; i++) {
			index += DataBase.dungeonData [i].floorData.Length;
		}
		gmscript.playerData.automap [index].maprecord [place [2] * 20 + place [3]] = new MapRecord ();
		gmscript.playerData.automap_onetime [index].maprecord [place [2] * 20 + place [3]] = new MapRecord ();
	}
}
