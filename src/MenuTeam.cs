/*
 * Shows the four team slots as rows on a scaled panel and lets the player tap a row to open
 * another menu. The panel instance builds the rows and its text box in Start, shifts each row down
 * by its index, and fills them from gmscript.playerData.teamData through UpdataPage. Rows carry
 * this same component with their own id. A row's Update acts on a tap while gmscript.isCommand is
 * set: it opens the character menu or the list menu and then destroys the panel.
 */
using UnityEngine;

public class MenuTeam : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;
	private MenuTeam teamscript;

	private GameObject textbox;
	public GameObject listTeam;
	public Texture[] iconno;
	public Texture[] iconpos;
	public int id;

	/// <summary>
	/// Row objects for the four slots, filled only on the panel instance. The index matches the
	/// slot in playerData.teamData.
	/// </summary>
	private GameObject[] list = new GameObject[4];

	// Use this for initialization
	void Awake () {
		// Scaling is applied in Awake, so it is already in place when Start reads getScale to
		// offset the rows.
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
	}

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript> ();

		teamscript = GameObject.Find ("MenuTeam(Clone)").GetComponent<MenuTeam> ();

		// Rows are instantiated from listTeam and carry this component too, so only the panel,
		// found by its clone name, builds rows and the text box.
		if (gameObject.name == "MenuTeam(Clone)") {
			textbox = Instantiate(gmscript.winText);
			textbox.transform.parent = gameObject.transform;
			gmscript.setTextbox (textbox, DataBaseText.getText ("teamtext0", gmscript.systemData.language), DataBaseText.getText ("teamtext1", gmscript.systemData.language), DataBaseText.getText ("teamtext2", gmscript.systemData.language));

			for (int ct = 0; ct < 4; ct++) {
				list [ct] = Instantiate (listTeam);
				list [ct].transform.parent = gameObject.transform;
				list [ct].name = "list" + ct;

				list [ct].transform.Find ("no").GetComponent<GUITexture> ().texture = iconno [ct];

				// id tells the row's Update which team slot it stands for.
				list [ct].GetComponent<MenuTeam> ().id = ct;

				Rect tempoffset = list [ct].transform.GetComponent<GUITexture> ().pixelInset;
				// Each row moves down 72 pixels per index, times the screen scale. At scale 1.5,
				// row 2 moves down 216 pixels.
				tempoffset.y -= 72 * ct * telretia.getScale();
				list [ct].transform.GetComponent<GUITexture> ().pixelInset = tempoffset;

				// Each child has its own inset or offset, so each is moved by the same amount to
				// stay with its row.
				for (int cp = 0; cp < list [ct].transform.childCount; cp++) {
					GameObject chobj = list [ct].transform.GetChild (cp).gameObject;

					if (list [ct].transform.GetChild (cp).GetComponent<GUITexture> () != null) {
						tempoffset = chobj.transform.GetComponent<GUITexture> ().pixelInset;
						tempoffset.y -= 72 * ct * telretia.getScale();
						chobj.transform.GetComponent<GUITexture> ().pixelInset = tempoffset;
					}
					if (list [ct].transform.GetChild (cp).GetComponent<GUIText> () != null) {
						Vector2 tempvector = chobj.transform.GetComponent<GUIText> ().pixelOffset;
						tempvector.y -= 72 * ct * telretia.getScale();
						chobj.transform.GetComponent<GUIText> ().pixelOffset = tempvector;
					}
				}

			}

			UpdataPage ();
		}

	}

	// Update is called once per frame
	void Update () {

		if (telretia.getTouchDown (gameObject) && gmscript.isCommand) {
			// Only rows react here. The panel runs the same Update, but its name lacks "list".
			if (gameObject.name.IndexOf ("list") != -1) {
				gmscript.playSe ("touch");

				//キャラがいれば情報閲覧、いなければ足す
				if (gmscript.playerData.teamData [id] != null) {
					// An occupied slot appends a mode code, stores the character id and opens the
					// character menu. It then destroys the whole panel, which is the row's parent.
					gmscript.windowMode += "Ich";
					gmscript.selectcharid = "" + gmscript.playerData.teamData[id].id;
					gmscript.category = "person";
					Instantiate (gmscript.menuChar);

					Destroy (gameObject.transform.parent.gameObject);

				} else {
					// An empty slot passes its index in selectid, opens the list menu and destroys
					// the panel, found by its clone name.
					gmscript.windowMode += "Sta";
					gmscript.selectid = "" + id;

					Instantiate (gmscript.menuList);
					Destroy (GameObject.Find ("MenuTeam(Clone)"));
				}
			}
		}

	}

	/// <summary>
	/// Fills the four rows built in Start from teamData. Sex 0 uses the male job icons and 1 the
	/// female ones, with job as the index. The name is picked by language index and pos indexes
	/// gmscript.iconpos. Empty slots have every field cleared.
	/// </summary>
	void UpdataPage(){
		for (int ct = 0; ct < 4; ct++) {
			if (gmscript.playerData.teamData [ct] != null) {
				Texture[] tempJob = null;
				if (gmscript.playerData.teamData [ct].sex == 0) {
					tempJob = gmscript.iconjob_m;
				}
				if (gmscript.playerData.teamData [ct].sex == 1) {
					tempJob = gmscript.iconjob_f;
				}
				list [ct].transform.Find ("charchip").GetComponent<GUITexture> ().texture = tempJob[gmscript.playerData.teamData [ct].job];
				list [ct].transform.Find ("name").GetComponent<GUIText> ().text = gmscript.playerData.teamData [ct].name [gmscript.systemData.language];
				list [ct].transform.Find ("lv").GetComponent<GUIText> ().text = "" + gmscript.playerData.teamData [ct].getLv();
				list [ct].transform.Find ("hp").GetComponent<GUIText> ().text = "" + gmscript.playerData.teamData [ct].getHp() + "/" + gmscript.playerData.teamData [ct].getMaxHp();
				list [ct].transform.Find ("sp").GetComponent<GUIText> ().text = "" + gmscript.playerData.teamData [ct].getSp() + "/" + gmscript.playerData.teamData [ct].getMaxSp();
				list [ct].transform.Find ("pos").GetComponent<GUITexture> ().texture = gmscript.iconpos [gmscript.playerData.teamData [ct].pos];
			} else {
				list [ct].transform.Find ("charchip").GetComponent<GUITexture> ().texture = null;
				list [ct].transform.Find ("name").GetComponent<GUIText> ().text = "";
				list [ct].transform.Find ("lv").GetComponent<GUIText> ().text = "";
				list [ct].transform.Find ("hp").GetComponent<GUIText> ().text = "";
				list [ct].transform.Find ("sp").GetComponent<GUIText> ().text = "";
				list [ct].transform.Find ("pos").GetComponent<GUITexture> ().texture = null;
			}
		}
	}

}
