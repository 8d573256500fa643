/*
 * Sets up the town menu each time it starts. It resets per-trip player state, rebuilds the
 * one-time automaps, and shows tutorial or random text in a text box. On a mobile OS it may hand
 * over to another prefab. Each facility button appends a three-letter code to gmscript.windowMode
 * and calls showWindow with this menu, so windowMode grows as a chain of codes. The remaining
 * buttons open external pages in the browser.
 */
using UnityEngine;

//街メニュー
public class MenuTown : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

	private GameObject textbox;


	[SerializeField] private GameObject tutorialguild;
	[SerializeField] private GameObject tutorialclinic;
	[SerializeField] private GameObject tutorialsetting;
	[SerializeField] private GameObject tutorialshop;
	[SerializeField] private GameObject tutorialgate;

	void Awake () {
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
	}

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// Values used during a trip are reset on each arrival in town.
		gmscript.playerData.escapenum = 0;

		gmscript.isCommand = true;
		gmscript.selectcharid = "-1";

		//オンタイムマップを再定義する
		int tempcount = 0;
		// Unlike the title screen, every one-time automap entry is replaced, not only null ones.
		// It uses the same flattened dungeon-floor index and 400 records per floor.
		for (int ct1 = 0; ct1 < DataBase.dungeonData.Length; ct1++) {
			for (int ct2 = 0; ct2 < DataBase.dungeonData [ct1].floorData.Length; ct2++) {
				gmscript.playerData.automap_onetime[tempcount] = new AutoMapData ();
				gmscript.playerData.automap_onetime [tempcount].dungeon = ct1;
				gmscript.playerData.automap_onetime [tempcount].floor = ct2;
				gmscript.playerData.automap_onetime [tempcount].maprecord = new MapRecord[400];
				tempcount++;
			}
		}

		// The dungeon chest is dropped and the chest, drop and encounter modifiers return to zero.
		gmscript.playerData.dungeonChest = null;
		gmscript.playerData.upChestrate = 0;
		gmscript.playerData.upDroprate = 0;
		gmscript.playerData.downEncount = 0;

		gmscript.playerData.karigoya = true;

		// A leftover loading screen and any earlier tutorial marker are removed, so at most one
		// marker exists after this Start.
		if (GameObject.Find ("loading(Clone)") != null) {
			Destroy (GameObject.Find ("loading(Clone)"));
		}

		textbox = Instantiate (gmscript.winText);
		textbox.transform.parent = gameObject.transform;
		if (GameObject.Find ("tutorialmark(Clone)") != null) {
			Destroy (GameObject.Find ("tutorialmark(Clone)"));
		}
		// Stages 1 to 6 and 17 show their text and attach a marker to the matching guild, shop,
		// setting or gate button. Stage 15 shows text only. Each marker is parented under its
		// button, then its scale and anchored position are reset so it sits centred on it.
		if (gmscript.playerData.tutorial == 1) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsgoguild", gmscript.systemData.language), "", "");

			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialguild.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);

		} else if (gmscript.playerData.tutorial == 2) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letseditguild", gmscript.systemData.language), "", "");
			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialguild.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		} else if (gmscript.playerData.tutorial == 3) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsshopping", gmscript.systemData.language), "", "");

			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialshop.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);

		} else if (gmscript.playerData.tutorial == 4) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsequip2", gmscript.systemData.language), "", "");
			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialguild.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		} else if (gmscript.playerData.tutorial == 5) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letssave1", gmscript.systemData.language), "", "");

			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialsetting.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);

		} else if (gmscript.playerData.tutorial == 6) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsentrance1", gmscript.systemData.language), DataBaseText.getText ("letsentrance2", gmscript.systemData.language), "");
			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialgate.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		} else if (gmscript.playerData.tutorial == 15) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsinn", gmscript.systemData.language), DataBaseText.getText ("letsclinic", gmscript.systemData.language), DataBaseText.getText ("letsgogo", gmscript.systemData.language));
		} else if (gmscript.playerData.tutorial == 17) {
			gmscript.setTextbox (textbox, DataBaseText.getText ("letssetskill1", gmscript.systemData.language), DataBaseText.getText ("letssetskill2", gmscript.systemData.language), "");
			GameObject tempObj = Instantiate (gmscript.tutorialmark);
			tempObj.transform.SetParent (tutorialguild.transform);
			tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObj.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, 0);
		} else {
			// Random.Range with ints excludes the upper bound, so randomnum is 1 to 9 and picks
			// keys such as letsrandom4_1.
			int randomnum = Random.Range (1, 10);
			gmscript.setTextbox (textbox, DataBaseText.getText ("letsrandom", gmscript.systemData.language), 
				DataBaseText.getText ("letsrandom"+randomnum+"_1", gmscript.systemData.language), 
				DataBaseText.getText ("letsrandom"+randomnum+"_2", gmscript.systemData.language));

		}



		//レビューされたデータ
		if (gmscript.systemData.review == 0) {
			// This branch runs only when the systemData flag is 0, event flag 12 is set and the OS
			// string names Android, iPhone or iPad. It then instantiates the prefab held in
			// gmscript and destroys this town menu.
			if (gmscript.playerData.eventflg [12] != 0) {
				gmscript.DebugLog (SystemInfo.operatingSystem);
				if (SystemInfo.operatingSystem.Contains ("Android") || SystemInfo.operatingSystem.Contains ("iPhone") || SystemInfo.operatingSystem.Contains ("iPad")) {
					Instantiate (gmscript.reviewPrefab);
					Destroy (gameObject);
				}
			}

		}


	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each facility button appends its code and leaves the change to showWindow, so the codes in
	/// windowMode follow the order of taps.
	/// </summary>
	public void buttonGuild(){
		gmscript.windowMode += "Bar";
		gmscript.showWindow (gameObject);
	}

	public void buttonInn(){
		gmscript.windowMode += "Inn";
		gmscript.showWindow (gameObject);
	}

	public void buttonClinic(){
		gmscript.windowMode += "Cln";
		gmscript.showWindow (gameObject);
	}

	public void buttonSetting(){
		gmscript.windowMode += "Stg";
		gmscript.showWindow (gameObject);
	}

	public void buttonShop(){
		gmscript.windowMode += "Shp";
		gmscript.showWindow (gameObject);
	}


	public void buttonGate(){
		gmscript.windowMode += "Ent";
		gmscript.showWindow (gameObject);
	}

	/// <summary>
	/// Opens the town section of the help page in the system browser.
	/// </summary>
	public void buttonHelp(){
		Application.OpenURL ("http://studio.example/dungeonrpg/help_jp#town");
	}

	/// <summary>
	/// This and the next two buttons open store pages in the system browser.
	/// </summary>
	public void buttonDownload1(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.entericguys");
	}

	public void buttonDownload2(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.defenserpg2");
	}

	public void buttonDownload3(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.tacticsrpg");
	}

}
