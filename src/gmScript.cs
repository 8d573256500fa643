using System.Collections;
using UnityEngine;
using LitJson;

/// <summary>
/// Game manager on "GameManager": the player's and the system's data, the window stack, the text
/// box, sounds, saves, screen changes, and the prefabs every screen opens.
/// </summary>
public class gmScript : MonoBehaviour {

	public string gameVersion;

	public PlayerData playerData;
	public SystemData systemData;

	// Window stack: three-letter codes, the last one is the open window.
	public string windowMode = "";
	public bool isCommand;
	public int page;
	public int pagemax;
	public string category = "0";
	public int infocategory = 1;
	public string selectcharid = "-1";
	public string selectitemid = "";
	public string selectskillid = "";
	public string selectequipid = "0";
	public string selectid = "0";
	public string charname = "";
	public int charsex;
	public int charjob;
	public int cheattouch;
	public int ischecktouch;
	public bool isauto;
	public bool isfree;
	public bool isallsell;
	public bool ismapchest;
	public bool lvupchar1;
	public bool lvupchar2;
	public ChestData charangechest;
	public CharData removeman;
	public CharData judgman;

	// Icons
	public Texture[] iconjob_m;
	public Texture[] iconjob_f;
	public Texture[] iconjobs;
	public Texture[] iconpos;
	public Texture[] iconskill;
	public Texture[] iconijou;
	public Texture[] iconequip;
	public Texture[] iconatri;
	public GameObject arrow;

	// Screens
	public GameObject titlePrefab;
	public GameObject townPrefab;
	public GameObject dungeonPrefab;
	public GameObject teamPrefab;
	public GameObject reviewPrefab;
	public GameObject skillPrefab;
	public GameObject tutorialmark;
	public GameObject UIDialog;
	public GameObject winText;
	public GameObject menuTown;
	public GameObject menuSetting;
	public GameObject menuDebug;
	public GameObject menuList;
	public GameObject menuItem;
	public GameObject menuChar;
	public GameObject menuTeam;
	public GameObject menuJob;
	public GameObject menuEnemy;
	public GameObject menuInn;
	public GameObject menuClinic;
	public GameObject menuGuild;
	public GameObject menuName;
	public GameObject menuShop;
	public GameObject menuChest;
	public GameObject[] menuBattle;
	public GameObject[] menuDungeon;

	private GameObject textbox;

	void Awake () {
		string text = PlayerPrefs.GetString ("systemdata");
		systemData = text == "" ? new SystemData () : JsonMapper.ToObject<SystemData> (text);
	}

	#region Window stack

	public string getWinstr () {
		return windowMode.Length < 3 ? "" : windowMode.Substring (windowMode.Length - 3, 3);
	}

	public string getWintop () {
		return windowMode.Length < 3 ? "" : windowMode.Substring (0, 3);
	}

	public string getCallstr () {
		return windowMode.Length < 6 ? "" : windowMode.Substring (windowMode.Length - 6, 3);
	}

	public void backWinstr () {
		if (windowMode.Length >= 3) {
			windowMode = windowMode.Substring (0, windowMode.Length - 3);
		}
	}

	/// <summary>
	/// Opens the screen for the code on top of the stack and removes the current one.
	/// </summary>
	public void showWindow (GameObject currentMenu) {
		GameObject screen;
		switch (getWinstr ()) {
		case "Twn": screen = menuTown; break;
		case "Bar": screen = menuGuild; break;
		case "Inn": screen = menuInn; break;
		case "Cln": screen = menuClinic; break;
		case "Stg": screen = menuSetting; break;
		case "Shp": screen = menuShop; break;
		case "Ctm": screen = menuTeam; break;
		case "Ich": screen = menuChar; break;
		case "Sjb": case "Scb": screen = menuJob; break;
		case "Sde": case "Sse": screen = menuEnemy; break;
		case "Iib": case "Iis": case "Iic": case "Iie": case "Iiu": screen = menuItem; break;
		case "Dgn": screen = menuDungeon [systemData.buttontype]; break;
		case "Btl": screen = menuBattle [systemData.buttontype]; break;
		case "Ent": enterDungeon (currentMenu); return;
		default: screen = menuList; break;
		}
		Instantiate (screen);
		Destroy (currentMenu);
	}

	/// <summary>
	/// The town's gate: the first floor of the first dungeon at its start cell, with that dungeon's
	/// chests for this trip, and each member's scene object (obj) named by its team slot.
	/// </summary>
	private void enterDungeon (GameObject town) {
		int[] start = DataBase.dungeonData [0].floorData [0].start;
		playerData.placeData = new int[]{ 0, 0, start [0], start [1] };
		playerData.dungeonChest = System.Array.FindAll (playerData.fixChest, chest => chest.place [0] == 0);
		for (int i = 0; i < playerData.teamData.Length; i++) {
			if (playerData.teamData [i] != null) {
				playerData.teamData [i].obj = "TeamChar" + i;
			}
		}
		windowMode = "Dgn";
		ShiftScreen (new GameObject[]{ town, GameObject.Find ("Town(Clone)") }, 30, new GameObject[]{ dungeonPrefab, teamPrefab }, 0, null,
			new GameObject[]{ menuDungeon [systemData.buttontype] }, 20, null, null);
	}

	/// <summary>
	/// Back from the dungeon to the town (the dungeon menu's way back, a lost battle); current goes
	/// with the dungeon and the team; the first return moves the tutorial from 14 to 15. MenuTown.Start
	/// clears the trip.
	/// </summary>
	public void backTown (GameObject current) {
		if (playerData.tutorial == 14) {
			playerData.tutorial = 15;
		}
		playerData.placeData = new int[]{ -1, 0, 0, 0 };
		windowMode = "Twn";
		ShiftScreen (new GameObject[]{ current, GameObject.Find ("Dungeon(Clone)"), GameObject.Find ("Team(Clone)") }, 30,
			new GameObject[]{ townPrefab }, 0, "town", new GameObject[]{ menuTown }, 20, null, null);
	}

	#endregion

	/// <summary>
	/// Writes three lines into a winText box; null writes into the box shown last.
	/// </summary>
	public void setTextbox (GameObject box, string text0, string text1, string text2) {
		if (box == null) {
			box = textbox ? textbox : GameObject.Find ("winText(Clone)");
		}
		textbox = box;
		box.transform.Find ("text0").GetComponent<GUIText> ().text = text0;
		box.transform.Find ("text1").GetComponent<GUIText> ().text = text1;
		box.transform.Find ("text2").GetComponent<GUIText> ().text = text2;
	}

	#region Sound

	public void playSe (string seName) {
		GetComponent<Sound> ().playSE (seName);
	}

	public void playBGM (string bgmName, bool isLoop) {
		GetComponent<Sound> ().playBGM (bgmName, isLoop);
	}

	public void stopBGM () {
		GetComponent<Sound> ().stopBGM ();
	}

	public void DebugLog (string text) {
		Debug.Log (text);
	}

	#endregion

	#region Save

	public void LoadPlayerdata () {
		string text = PlayerPrefs.GetString ("playerdata");
		playerData = text == "" ? newPlayerdata () : JsonMapper.ToObject<PlayerData> (text);
		// The save holds the team apart from the roster: the team points at the roster's members again.
		for (int i = 0; i < playerData.teamData.Length; i++) {
			if (playerData.teamData [i] != null) {
				playerData.teamData [i] = playerData.getCharDataId (playerData.teamData [i].id);
			}
		}
		// Likewise the trip's chests point at the fixed chests again, so a looted chest stays looted.
		if (playerData.dungeonChest != null) {
			playerData.dungeonChest = System.Array.FindAll (playerData.fixChest, chest => chest != null && chest.place [0] == playerData.placeData [0]);
		}
	}

	public void SavePlayerdata () {
		PlayerPrefs.SetString ("playerdata", JsonMapper.ToJson (playerData));
	}

	public void SaveSystemdata () {
		PlayerPrefs.SetString ("systemdata", JsonMapper.ToJson (systemData));
	}

	/// <summary>
	/// A new game: in town at tutorial 1, the four "nothing equipped" items in bag slots 0-3, and
	/// the arrays long enough for DataChest, every dungeon floor and the event flags. The empty
	/// chest and map slots are filled by MenuTitle.touchstart.
	/// </summary>
	private PlayerData newPlayerdata () {
		int floors = 0;
		foreach (DungeonData dungeon in DataBase.dungeonData) {
			floors += dungeon.floorData.Length;
		}
		PlayerData data = new PlayerData ();
		data.teamData = new CharData[4];
		data.charData = new CharData[20];
		data.petData = new CharData[4];
		data.enemyData = new CharData[4];
		data.itemData = new ItemData[60];
		data.kinkoData = new ItemData[60];
		data.eventitemData = new ItemData[20];
		for (int i = 0; i < 4; i++) {
			data.itemData [i] = DataBase.getItemDataId ("000" + i);
			data.itemData [i].bag = "" + i;
		}
		data.fixChest = new ChestData[JsonMapper.ToObject ((Resources.Load ("DataChest") as TextAsset).text).Count];
		data.automap = new AutoMapData[floors];
		data.automap_onetime = new AutoMapData[floors];
		data.automap_mark = new AutoMapData[floors];
		data.ijigenautomap = new IjigenMapData[400];
		data.ijigenautomap_mark = new IjigenMapData[400];
		data.placeData = new int[]{ -1, 0, 0, 0 };
		data.eventflg = new int[20];
		data.tutorial = 1;
		data.karigoya = true;
		data.setMoney (500);
		return data;
	}

	#endregion

	/// <summary>
	/// Packs the entries to the front of the array, keeping their order.
	/// </summary>
	public void sortItemData (ItemData[] items) {
		pack (items);
	}

	public void sortCharData (CharData[] chars) {
		pack (chars);
	}

	private static void pack<T> (T[] entries) where T : class {
		int n = 0;
		for (int i = 0; i < entries.Length; i++) {
			if (entries [i] != null) {
				entries [n++] = entries [i];
			}
		}
		for (; n < entries.Length; n++) {
			entries [n] = null;
		}
	}

	public int getTeamElement (CharData chardata) {
		for (int i = 0; i < playerData.teamData.Length; i++) {
			if (playerData.teamData [i] != null && playerData.teamData [i].id == chardata.id) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Screen change: after move frames the old screens and delobj go, after wait1 more frames bgm1
	/// starts and showscreen1 opens, after wait2 more frames bgm2 and showscreen2. Commands are off
	/// meanwhile. Arrays and their entries may be null.
	/// </summary>
	public void ShiftScreen (GameObject[] delscreen, int move, GameObject[] showscreen1, int wait1, string bgm1,
		GameObject[] showscreen2, int wait2, string bgm2, GameObject[] delobj, bool fadeout = false, bool fadein = false) {
		isCommand = false;
		StartCoroutine (shift (delscreen, move, showscreen1, wait1, bgm1, showscreen2, wait2, bgm2, delobj));
	}

	IEnumerator shift (GameObject[] delscreen, int move, GameObject[] showscreen1, int wait1, string bgm1,
		GameObject[] showscreen2, int wait2, string bgm2, GameObject[] delobj) {
		for (int i = 0; i < move; i++) {
			yield return null;
		}
		foreach (GameObject[] objs in new GameObject[][]{ delscreen, delobj }) {
			if (objs != null) {
				foreach (GameObject obj in objs) {
					Destroy (obj);
				}
			}
		}
		yield return StartCoroutine (showScreens (showscreen1, wait1, bgm1));
		yield return StartCoroutine (showScreens (showscreen2, wait2, bgm2));
		isCommand = true;
	}

	IEnumerator showScreens (GameObject[] screens, int wait, string bgm) {
		for (int i = 0; i < wait; i++) {
			yield return null;
		}
		if (bgm != null) {
			playBGM (bgm, true);
		}
		if (screens != null) {
			foreach (GameObject screen in screens) {
				if (screen != null) {
					Instantiate (screen);
				}
			}
		}
	}

	#region Use items and skills

	/// <summary>
	/// The item panel's Use (in battle the item list's row): an item whose skill does nothing or may
	/// not be used here (user 2 dungeon, 3 battle, 4 town) is refused; one whose skill picks an ally
	/// opens the team list (Suc), one that picks an enemy in battle the enemy picker (Sse); any other
	/// is used at once by charId ("-1": nobody of the team, the stand-in "9999").
	/// </summary>
	public void selectItem (string itemId, string charId, GameObject window) {
		ItemData item = playerData.getItemDataId (itemId);
		SkillData skill = DataBase.getSkillDataId (item.askill);
		if (skill.type == 0 || skill.user == 2 && getWintop () != "Dgn" || skill.user == 3 && getWintop () != "Btl" || skill.user == 4 && getWintop () != "Twn") {
			playSe ("ng");
			return;
		}
		playSe ("touch");
		if (skill.target == 2 || skill.target == 4 && getWintop () == "Btl") {
			windowMode += skill.target == 2 ? "Suc" : "Sse";
			showWindow (window);
		} else {
			useItem (item, charId == "-1" ? DataBase.getEnemyData ("9999") : playerData.getCharDataId (charId), null, window);
		}
	}

	/// <summary>
	/// Runs the item's skill (askill) and returns to the item list. A tool is used up; a worn item
	/// used in battle strikes with its skill and stays.
	/// </summary>
	public void useItem (ItemData item, CharData user, CharData[] targets, GameObject window) {
		if (item.eq == 4) {
			playerData.delItemData (item.bag);
			sortItemData (playerData.itemData);
		}
		page = 0;
		runSkill (DataBase.getSkillDataId (item.askill), user, targets, window, "Uim");
	}

	/// <summary>
	/// Takes the SP and runs the skill, then returns to the skill list. Appraisal (2100) opens the
	/// list of unknown items instead, each costing the appraiser (judgman) its SP; the camp (1900)
	/// can be made once a trip.
	/// </summary>
	public void useSkill (SkillData skill, CharData user, CharData[] targets, GameObject window) {
		if (skill.id == "2100") {
			judgman = user;
			page = 0;
			windowMode += "Wim";
			showWindow (window);
			return;
		}
		user.setSp (user.getSp () - skill.sp);
		if (skill.id == "1900") {
			playerData.karigoya = false;
		}
		runSkill (skill, user, targets, window, "Usk");
	}

	// The targets, when not picked, are the skill's own: the user (1), the team (6), the first enemy
	// (3) or the enemies. Outside battle the list opens again, and the skill runs the frame after,
	// once the list has written its header, with its outcome in the list's own box.
	private void runSkill (SkillData skill, CharData user, CharData[] targets, GameObject window, string list) {
		UseSkillData use = new UseSkillData ();
		use.useskill = skill;
		use.user = user;
		use.target = targets ?? (skill.target == 1 ? new CharData[]{ user } : skill.target == 6 ? playerData.teamData
			: skill.target == 3 ? new CharData[]{ System.Array.Find (playerData.enemyData, e => e != null && e.status [1] == 0) } : playerData.enemyData);
		windowMode = windowMode.Substring (0, windowMode.LastIndexOf (list) + 3);
		Destroy (window);
		if (getWintop () == "Btl") {
			// The outcome goes into the battle's box, not into the list's box that goes this frame.
			textbox = GameObject.Find ("Battle(Clone)").transform.Find ("winText(Clone)").gameObject;
			Instantiate (skillPrefab).GetComponent<useScript> ().useSkill (new UseSkillData[]{ use }, true);
		} else {
			StartCoroutine (runUse (use, Instantiate (menuList)));
		}
	}

	IEnumerator runUse (UseSkillData use, GameObject list) {
		yield return null;
		textbox = list.transform.Find ("winText(Clone)").gameObject;
		Instantiate (skillPrefab).GetComponent<useScript> ().useSkill (new UseSkillData[]{ use }, false);
	}

	#endregion
}
