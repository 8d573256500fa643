/*
 * Runs the title screen. After a three-second wait it starts the title music and enables the start
 * button. A start tap loads the saved player data, normalises it, and then shifts to the town or
 * the dungeon. The isstart flag makes the tap count once, and only after the logo coroutine has
 * finished. Normalisation fixes negative money, splits quality suffixes off item names, and fills
 * missing chest and automap entries before gamestart runs one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MenuTitle : MonoBehaviour {

	private gmScript gmscript;

	[SerializeField] private Sprite[] LogoImage;
	[SerializeField] private Image TitleLogo;

	[SerializeField] GameObject StartLogo;
	[SerializeField] GameObject LoadingLogo;

	[SerializeField] Text version;

	/// <summary>
	/// False until showLogo finishes, and false again once a start tap is accepted, so later taps
	/// do nothing.
	/// </summary>
	private bool isstart;

	[SerializeField] private GameObject UICloud;


	// Use this for initialization
	void Start () {
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		version.text = gmscript.gameVersion;

		StartCoroutine (showLogo ());
		// The coroutine yields on its wait before it touches isstart, so clearing the flag here
		// does not undo the later true.
		isstart = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator showLogo(){
		yield return new WaitForSeconds (3);
		if (GameObject.Find ("loading(Clone)") != null) {
			Destroy (GameObject.Find ("loading(Clone)"));
		}
		gmscript.windowMode = "Wtc";
		gmscript.playBGM ("title", true);
		// The logo sprite is chosen by language index, so LogoImage needs one entry per language
		// value.
		TitleLogo.sprite = LogoImage [gmscript.systemData.language];
		StartLogo.SetActive (true);
		LoadingLogo.SetActive (false);
		isstart = true;
	}

	public void touchstart(){
		if (isstart) {
			isstart = false;

			gmscript.playSe ("start");

			gmscript.stopBGM ();

			gmscript.windowMode = "Stt";

			gmscript.LoadPlayerdata ();

			// A negative balance is replaced by its absolute value, capped at 99999999. For
			// example, -500 becomes 500.
			if (gmscript.playerData.getMoney () < 0) {
				int tempmoney = gmscript.playerData.getMoney () * -1;
				if (99999999 < tempmoney) {
					tempmoney = 99999999;
				}
				gmscript.playerData.setMoney (tempmoney);
			}

			// Names stored as a base, then "+", then a number are split. "Blade+3" becomes name
			// "Blade" with quality 3. A "+" at index 0, or no "+", leaves the item unchanged. Only
			// name[0] is read and rewritten.
			for (int ct = 0; ct < gmscript.playerData.itemData.Length; ct++) {
				ItemData tempItem = gmscript.playerData.itemData [ct];
				if (tempItem != null) {
					string tempname = tempItem.name [0];
					int tempqual = 0;
					int ref_base = tempItem.name [0].IndexOf ("+");
					if (0 < ref_base) {
						tempname = tempItem.name [0].Substring (0, ref_base);
						tempqual = int.Parse (tempItem.name [0].Substring (ref_base + 1, tempItem.name [0].Length - ref_base - 1));
						gmscript.playerData.itemData [ct].name [0] = tempname;
						gmscript.playerData.itemData [ct].quality = tempqual;
					}
				}

			}
			// The same split is applied to kinkoData.
			for (int ct = 0; ct < gmscript.playerData.kinkoData.Length; ct++) {
				ItemData tempItem = gmscript.playerData.kinkoData [ct];
				if (tempItem != null) {
					string tempname = tempItem.name [0];
					int tempqual = 0;
					int ref_base = tempItem.name [0].IndexOf ("+");
					if (0 < ref_base) {
						tempname = tempItem.name [0].Substring (0, ref_base);
						tempqual = int.Parse (tempItem.name [0].Substring (ref_base + 1, tempItem.name [0].Length - ref_base - 1));
						gmscript.playerData.kinkoData [ct].name [0] = tempname;
						gmscript.playerData.kinkoData [ct].quality = tempqual;
					}
				}

			}

			// Chest definitions come from the DataChest text resource. Each fixChest slot that is
			// still null takes the definition at the same index, so saved chests are kept.
			TextAsset txChestdata = Resources.Load ("DataChest") as TextAsset;
			ChestData[] chestdata = LitJson.JsonMapper.ToObject<ChestData[]> (txChestdata.text);

			for (int ct = 0; ct < chestdata.Length; ct++) {

				if(gmscript.playerData.fixChest [ct] == null){
					gmscript.playerData.fixChest [ct] = chestdata [ct];
					gmscript.playerData.fixChest [ct].itemdata = new ItemData[gmscript.playerData.fixChest [ct].itemid.Length];
					for (int cp = 0; cp < gmscript.playerData.fixChest [ct].itemid.Length; cp++) {
						// Id "0000" leaves its itemdata slot null. Other ids are looked up in
						// DataBase and get jg set to 0.
						if (gmscript.playerData.fixChest [ct].itemid [cp] != "0000") {
							gmscript.playerData.fixChest [ct].itemdata [cp] = DataBase.getItemDataId (	gmscript.playerData.fixChest [ct].itemid [cp]);
							if (gmscript.playerData.fixChest [ct].itemdata [cp] == null) {
								Debug.LogError (gmscript.playerData.fixChest [ct].itemid [cp]+" 該当するアイテムIDなし");
							}
							gmscript.playerData.fixChest [ct].itemdata [cp].jg = 0;//識別
						}
					}

				}
			}

			// tempcount turns dungeon and floor into one index. With dungeons of 3 and 2 floors,
			// dungeon 1 floor 0 lands at index 3. Each of the three automap arrays gets a new
			// 400-record entry only where the slot is null.
			int tempcount = 0;
			for (int ct1 = 0; ct1 < DataBase.dungeonData.Length; ct1++) {
				for (int ct2 = 0; ct2 < DataBase.dungeonData [ct1].floorData.Length; ct2++) {
					if(gmscript.playerData.automap[tempcount] == null){
						Debug.Log ("オートマップ再定義");
						gmscript.playerData.automap [tempcount] = new AutoMapData ();
						gmscript.playerData.automap [tempcount].dungeon = ct1;
						gmscript.playerData.automap [tempcount].floor = ct2;
						gmscript.playerData.automap [tempcount].maprecord = new MapRecord[400];
					}
					if(gmscript.playerData.automap_onetime[tempcount] == null){
						gmscript.playerData.automap_onetime [tempcount] = new AutoMapData ();
						gmscript.playerData.automap_onetime [tempcount].dungeon = ct1;
						gmscript.playerData.automap_onetime [tempcount].floor = ct2;
						gmscript.playerData.automap_onetime [tempcount].maprecord = new MapRecord[400];
					}
					if(gmscript.playerData.automap_mark[tempcount] == null){
						gmscript.playerData.automap_mark [tempcount] = new AutoMapData ();
						gmscript.playerData.automap_mark [tempcount].dungeon = ct1;
						gmscript.playerData.automap_mark [tempcount].floor = ct2;
						gmscript.playerData.automap_mark [tempcount].maprecord = new MapRecord[400];
					}
					tempcount++;

				}
			}

			StartCoroutine (gamestart ());
		}
	}
		
	IEnumerator gamestart(){
		// Waits one frame after the tap before building the transition.
		yield return null;
		GameObject[] showscreen1;
		string bgm1;
		GameObject[] showscreen2;
		// The town path shows the town prefab, its music and its menu. The dungeon path shows the
		// dungeon and team prefabs, names no music, and picks the dungeon menu by buttontype.
		if (gmscript.playerData.placeData [0] == -1) {//街へ
			gmscript.windowMode = "Twn";
			showscreen1 = new GameObject[]{ gmscript.townPrefab };
			bgm1 = "town";
			showscreen2 = new GameObject[]{ gmscript.menuTown };
		} else {//ダンジョンへ
			gmscript.windowMode = "Dgn";
			showscreen1 = new GameObject[]{ gmscript.dungeonPrefab, gmscript.teamPrefab };
			bgm1 = null;
			showscreen2 = new GameObject[]{ gmscript.menuDungeon [gmscript.systemData.buttontype] };
		}

		// The title clone, the logo and the start button are handed to ShiftScreen for removal,
		// along with the move and wait values.
		GameObject[] delscreen = new GameObject[]{ GameObject.Find ("Title(Clone)") };
		int move = 30;
		int wait1 = 0;
		int wait2 = 20;
		string bgm2 = null;
		GameObject[] delobj = new GameObject[]{ GameObject.Find ("logo"), GameObject.Find ("button_start") };

		gmscript.ShiftScreen (delscreen, move, showscreen1, wait1, bgm1, showscreen2, wait2, bgm2, delobj);
	}

	public void buttondata(){
		gmscript.playSe ("touch");
		Instantiate (this.UICloud);
	}

}
