/*
 * Drives the battle command menu for the acting character held by btlScript. Start, only on the
 * two MenuBattle menu objects, puts a pointer icon beside the actor, a name marker at its team
 * slot, status balloons over each team, pet and enemy entry with a nonzero status, and the
 * position button texture. Each command button also carries this script, and Update acts by the
 * object's name. After acting, each button destroys the pointer icon and its parent menu, except a
 * refused skill press.
 */
using UnityEngine;

public class MenuBattle : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;
	private btlScript btlscript;
	private MenuBattle bcmdscript;

	public GameObject iconyubi;
	public GameObject markchar;
	public GameObject baloon;
	public Texture[] iconpos;

	public bool isescape;
	private int count;

	void Awake()  {
		// Awake runs before any Start, so the camera's scaling reaches this object before Start
		// places icons under it.
		GameObject.Find("Main Camera").GetComponent<telretia2DScript> ().setScaling (gameObject);
	}

	// Use this for initialization
	void Start () {
		telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		// Start needs a "Battle(Clone)" object already in the scene, or this lookup fails.
		btlscript = GameObject.Find("Battle(Clone)").GetComponent<btlScript>();
		bcmdscript = gameObject.GetComponent<MenuBattle>();
		isescape = false;
		count = 0;

		gmscript.cheattouch = 0;
		gmscript.ischecktouch = 0;

		// メニューバトル、メニュースキルは!順
		if (gameObject.name == "MenuBattle(Clone)" || gameObject.name == "MenuBattle1(Clone)") {
			GameObject temp = Instantiate (iconyubi);
			Vector3 pos = GameObject.Find (btlscript.actionchar.obj).transform.position;
			// The pointer sits 1.7 units left of and 0.5 above the actor's world position.
			Vector3 pp = new Vector3 (pos.x - 1.7f, pos.y + 0.5f, 0);
			temp.transform.position = pp;
			temp.transform.parent = gameObject.transform;
			// 名前位置MarkInfo
			// すでに生成済みか
			if (GameObject.Find ("MarkInfo(Clone)") == null) {
				GameObject temp2 = Instantiate (markchar);

				// slot becomes the last team index whose id matches the actor, and stays 0 if none
				// matches.
				int slot = 0;
				for (int i = 0; i < gmscript.playerData.teamData.Length; i++) {
					if (gmscript.playerData.teamData [i] != null) {
						if (gmscript.playerData.teamData [i].id == btlscript.actionchar.id) {
							slot = i;
						}
					}
				}
				Rect rect = temp2.transform.GetComponent<GUITexture> ().pixelInset;
				// Each slot sits 20 pixels lower: slot 2 gives 460 - 45 = 415 before scaling.
				rect.y = (460 - (5 + slot * 20)) * telretia.getScale ();
				temp2.transform.GetComponent<GUITexture> ().pixelInset = rect;
			}


			// ふきだし@on
			for (int i = 0; i < gmscript.playerData.teamData.Length; i++) {
				if (gmscript.playerData.teamData [i] != null) {
					// ステータスある
					bool isState = false;
					// j starts at 1, so status index 0 never raises a balloon.
					for (int j = 1; j < gmscript.playerData.teamData[i].status.Length; j++) {
						if (gmscript.playerData.teamData [i].getStatus (j) != 0) {
							isState = true;
						}
					}
					if (isState) {
						GameObject temp2 = Instantiate (baloon);
						// Names carry group and index, such as "baloonteam1" or "baloonenemy2".
						temp2.name = "baloonteam" + i;
						temp2.GetComponent<baloonScript> ().chardata = gmscript.playerData.teamData [i];
						pos = GameObject.Find (gmscript.playerData.teamData [i].obj).transform.position;
						Vector3 pp2 = new Vector3 (pos.x, pos.y + 2f, 0);
						temp2.transform.position = pp2;
						// As children of the menu, balloons go when the menu is destroyed.
						temp2.transform.parent = gameObject.transform;
					}
				}
			}

			for (int i = 0; i < gmscript.playerData.petData.Length; i++) {
				if (gmscript.playerData.petData [i] != null) {
					// ステータスある
					bool isState = false;
					for (int j = 1; j < gmscript.playerData.petData [i].status.Length; j++) {
						if (gmscript.playerData.petData [i].getStatus (j) != 0) {
							isState = true;
						}
					}
					if (isState) {
						GameObject temp2 = Instantiate (baloon);
						temp2.name = "baloonpet" + i;
						temp2.GetComponent<baloonScript> ().chardata = gmscript.playerData.petData [i];
						pos = GameObject.Find (gmscript.playerData.petData [i].obj).transform.position;
						Vector3 pp2 = new Vector3 (pos.x, pos.y + 2f, 0);
						temp2.transform.position = pp2;
						temp2.transform.parent = gameObject.transform;
					}
				}
			}

			for (int i = 0; i < gmscript.playerData.enemyData.Length; i++) {
				if (gmscript.playerData.enemyData [i] != null) {
					// ステータスある
					bool isState = false;
					for (int j = 1; j < gmscript.playerData.enemyData [i].status.Length; j++) {
						if (gmscript.playerData.enemyData [i].getStatus (j) != 0) {
							isState = true;
						}
					}
					if (isState) {
						GameObject temp2 = Instantiate (baloon);
						temp2.name = "baloonenemy" + i;
						temp2.GetComponent<baloonScript> ().chardata = gmscript.playerData.enemyData [i];
						pos = GameObject.Find (gmscript.playerData.enemyData [i].obj).transform.position;

						// Enemy balloons rise by size / 1.5, capped at 8: y 3 with size 9 gives 9,
						// clamped to 8.
						float y = pos.y + gmscript.playerData.enemyData [i].size / 1.5f;
						if (y > 8f) {
							y = 8f;
						}
						Vector3 pp2 = new Vector3 (pos.x, y, 0);
						temp2.transform.position = pp2;
						temp2.transform.parent = gameObject.transform;
					}
				}
			}
			// ポジション確認
			CharData chr = btlscript.actionchar;
			// FRONT shows iconpos[1] and BEHIND iconpos[0]; any other position clears the texture.
			if (chr.pos == POS.FRONT) {
				GameObject.Find ("button_pos").transform.GetComponent<GUITexture> ().texture = iconpos [1];
			} else if (chr.pos == POS.BEHIND) {
				GameObject.Find ("button_pos").transform.GetComponent<GUITexture> ().texture = iconpos [0];
			} else {
				GameObject.Find ("button_pos").transform.GetComponent<GUITexture> ().texture = null;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// 1ヨッキでアクションを閉じる
		if(telretia.getTouchDown(gameObject) && gmscript.isCommand == true){
			// ダメージ攻撃

			// ダメージ攻撃隣選択はスキルメニュー
			if(gameObject.name == "button_damage"){
				gmscript.playSe("touch");
				// 隣接も攻撃可能か
				bool isAimAll = false;
				CharData chr = btlscript.actionchar;
				// Any equipped item whose skill has target 4 sends the choice to the enemy menu
				// with "Sde" appended; otherwise the attack starts at once with a null target.
				for(int i = 0;i < chr.eq.Length;i++){
					ItemData item = gmscript.playerData.getItemDataId(chr.eq[i]);
					if(DataBase.getSkillDataId(item.askill).target == 4){
						isAimAll = true;
					}
				}
				if(isAimAll){
					gmscript.windowMode += "Sde";
					Instantiate(gmscript.menuEnemy);
				}
				else {
					btlscript.actionAttack(null);
				}
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
			}

			// メニューから防御
			if(gameObject.name == "button_defense"){
				// Defense runs skill "0900" as a one-entry use list, with the actor as user, a
				// one-slot target array left null and critical rate 0.
				UseSkillData[] uses = new UseSkillData[1];
				uses[0] = new UseSkillData();
				uses[0].useskill = DataBase.getSkillDataId("0900");
				uses[0].user = btlscript.actionchar;
				uses[0].target =  new CharData[1];
				uses[0].criticalrate = 0;
				GameObject skill = Instantiate(gmscript.skillPrefab);
				skill.GetComponent<useScript>().useSkill(uses,true);
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
			}

			// スキル物質魔法固有等
			if(gameObject.name == "button_useskill"){
				CharData chr = btlscript.actionchar;
				// A nonzero status 8 or 9 plays "ng" and returns before anything is destroyed, so
				// the menu stays open.
				if(chr.getStatus(8) != 0 || chr.getStatus(9) != 0){
					gmscript.playSe("ng");
					return;
				}
				gmscript.playSe("touch");
				// Paging is reset before the list opens; the skill list appends "Usk" to
				// windowMode and the item list "Uim".
				gmscript.pagemax = 0;
				gmscript.page = 0;
				gmscript.windowMode += "Usk";
				Instantiate(gmscript.menuList);
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
			}

			// 道具: the item list, as the skill list opens
			if(gameObject.name == "button_item"){
				gmscript.playSe("touch");
				gmscript.pagemax = 0;
				gmscript.page = 0;
				gmscript.windowMode += "Uim";
				Instantiate(gmscript.menuList);
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
			}

			// ポジション変更
			if(gameObject.name == "button_pos"){
				gmscript.playSe("touch");
				CharData chr = btlscript.actionchar;
				// The actor swaps between FRONT and BEHIND and its object moves down 1 or up 1 to
				// match; other positions are left as they are, but startAction still runs.
				if(chr.pos == POS.FRONT){
					chr.pos = POS.BEHIND;
					GameObject ss = GameObject.Find(chr.obj);
					Vector3 ss2 = ss.transform.position; 
					ss2.y -= 1;
					ss.transform.position = ss2;
				}
				else if(chr.pos == POS.BEHIND){
					chr.pos = POS.FRONT;
					GameObject ss = GameObject.Find(chr.obj);
					Vector3 ss2 = ss.transform.position; 
					ss2.y += 1;
					ss.transform.position = ss2;
				}
				btlscript.startAction();
				// Unlike damage, defense, skill and item, position change and escape also remove
				// the name marker.
				Destroy(GameObject.Find("MarkInfo(Clone)"));
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
			}
			// 逃げる
			if(gameObject.name == "button_escape"){
				gmscript.playSe("move");
				// All four objects WalkChar0 to WalkChar3 must exist for the escape turn.
				GameObject.Find("WalkChar0").GetComponent<walkScript>().turnWalk(ECMD.ESCAPE);
				GameObject.Find("WalkChar1").GetComponent<walkScript>().turnWalk(ECMD.ESCAPE);
				GameObject.Find("WalkChar2").GetComponent<walkScript>().turnWalk(ECMD.ESCAPE);	
				GameObject.Find("WalkChar3").GetComponent<walkScript>().turnWalk(ECMD.ESCAPE);
				Destroy(GameObject.Find("MarkInfo(Clone)"));
				Destroy(GameObject.Find("iconYubi(Clone)"));
				Destroy(gameObject.transform.parent.gameObject);
				// The value drops by 20 per escapenum: 0, 1 and 2 give 60, 40 and 20, and 3 gives
				// 0.
				int n = 60 - gmscript.playerData.escapenum*20;
				btlscript.actionEscape(n);
			}
		}
	}
}
