/*
 * Shows one character's detail screen. The same script runs on the screen root, named
 * "MenuChar(Clone)", and on each of its child buttons, arrows and info slots. Every instance finds
 * the root's MenuChar in Start. Only the root builds its panel arrays, loads the selected
 * character from gmScript and draws the page. Each child reacts in Update to a touch on itself,
 * chosen by its object name. It changes gmScript state or the root's chardata and then asks the
 * root to redraw through UpdataPage. Tapping an equipment or skill slot, leaving the team or
 * deleting a character replaces this screen with another menu.
 */
using UnityEngine;
using System;

public class MenuChar : MonoBehaviour{

	private telretia2DScript telretia;
	private gmScript gmscript;
    private MenuChar charscript;

    private GameObject person;
    private GameObject[] eq;
    private GameObject[] skill;

    private GameObject button_equip;
	private GameObject button_pos;
    private GameObject button_teamout;
    private GameObject button_chardelete;
    /// <summary>
    /// Two button icons for the position toggle. UpdataPage shows the icon for the row the
    /// character is not in: index 1 while in front, index 0 while behind.
    /// </summary>
    public Texture[] iconpos;

    private CharData chardata;

    public int eqid;

    void Awake(){
        //Find scaling
        GameObject.Find ("Main Camera").GetComponent<telretia2DScript>().setScaling (this.gameObject);
    }

    void Start(){
        telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript>();
        // Every instance, child buttons included, stores the root's script here. All touch
        // handling below therefore reads and writes the root's chardata and panels, not its own
        // unset fields.
        charscript = GameObject.Find("MenuChar(Clone)").GetComponent<MenuChar>();

        // Only the root sets up panels and buttons. Children keep these fields null, which is why
        // redraws always go through charscript.
        if (this.gameObject.name == "MenuChar(Clone)") {

            person = this.gameObject.transform.Find("stateinfo").gameObject;
            person.SetActive (false);

            // Slots are found by name with their index appended, such as "eqinfo0" to "eqinfo3"
            // and "skillinfo0" to "skillinfo5". They start hidden until a category is chosen.
            eq = new GameObject[4];
            for (int i = 0; i < 4; i++) {
                eq [i] = this.gameObject.transform.Find("eqinfo"+i).gameObject;
                eq [i].SetActive (false);
            }

            skill = new GameObject[6];
            for (int i = 0; i < 6; i++) {
                skill[i] = this.gameObject.transform.Find("skillinfo"+i).gameObject;
                skill[i].SetActive (false);
            }

            // The character shown is the one whose id is in gmScript.selectcharid. The arrow
            // handler later writes both this field and selectcharid, so the two stay in step.
            chardata = gmscript.playerData.getCharDataId(gmscript.selectcharid);
            gmscript.page = 0;

            //Find Buttons
            button_equip = this.gameObject.transform.Find ("button_changeequip").gameObject;
            button_pos = this.gameObject.transform.Find ("button_changepos").gameObject;
            button_teamout = this.gameObject.transform.Find ("button_teamout").gameObject;
            button_chardelete = this.gameObject.transform.Find ("button_chardelete").gameObject;

			//Updata Page
            UpdataPage ();

		}
	}

	// Update is called once per frame
	void Update (){
		// Touches are read per object, so each instance acts only when its own object was pressed,
		// and only while gmScript.isCommand is true.
		if(telretia.getTouchDown(this.gameObject) == true && gmscript.isCommand == true){
            //Change Character
            if(this.gameObject.name == "arrow_left" || this.gameObject.name == "arrow_right"){
                gmscript.playSe("touch");

                // The three characters starting six from the end of windowMode tag the window that
                // opened this screen. "Sic" cycles through all owned characters, while "Ctm",
                // "Stc" and "Sei" cycle through the team slots.
                string elento = gmscript.windowMode.Substring(gmscript.windowMode.Length - 6,3);
                string selectchar = charscript.chardata.id;

                CharData[] list = null;
                if(elento == "Sic") list = gmscript.playerData.charData;
                if(elento == "Ctm" || elento == "Stc" || elento == "Sei") list = gmscript.playerData.teamData;

                // Walks the list from index 0 in the arrow's direction, wrapping at both ends and
                // skipping null slots. Once the current id has been seen, the next non-null entry
                // becomes the selection. With [A, null, B] and A shown, right matches A, skips
                // null and picks B. Left matches A at 0, wraps to 2 and picks B. If A is the only
                // non-null entry, the walk comes round to A again.
                bool isserch = true;
                bool isnext = false;
                int i = 0;
                do{
                    if(list[i] != null){
                        if(isnext == true){
                            isserch = false;
                            charscript.chardata = list[i];
                            gmscript.selectcharid = list[i].id;
                        }else if(list[i].id == selectchar){
                            isnext = true;
                        }
                    }

					if(this.gameObject.name == "arrow_right"){
						i++;
						if(i > list.Length - 1)i = 0;
					}else{
						i--;
						if(i < 0)i = list.Length - 1;
					}

				}while(isserch == true);
                charscript.UpdataPage();
            }

            //Button Actions
            if (this.gameObject.name == "button_person") {
                // The three category buttons only store the panel name in gmScript.category.
                // UpdataPage reads it and opens the matching panel.
                gmscript.playSe("touch");
                gmscript.category = "person";
                charscript.UpdataPage ();
            }
            if (this.gameObject.name == "button_changeequip") {
                gmscript.playSe("touch");
                gmscript.category = "eq";
                charscript.UpdataPage ();
            }
            if (this.gameObject.name == "button_changeskill") {
                gmscript.playSe("touch");
                gmscript.category = "skill";
                charscript.UpdataPage ();
            }

			// Toggles only between FRONT and BEHIND. Any other position gives no sound and no
			// change.
			if(this.gameObject.name == "button_changepos"){
				if(charscript.chardata.pos == POS.FRONT){
                    gmscript.playSe("touch");
					charscript.chardata.pos = POS.BEHIND;
					charscript.UpdataPage();
				}else if(charscript.chardata.pos == POS.BEHIND){
                    gmscript.playSe("touch");
					charscript.chardata.pos = POS.FRONT;
					charscript.UpdataPage();
				}
			}

			if(this.gameObject.name == "button_teamout"){
                // Leaving the team needs "Twn" as the top window and a tag other than "Sei".
                // Otherwise the "ng" sound plays and nothing changes.
                string elento = gmscript.windowMode.Substring(gmscript.windowMode.Length - 6,3);
                if(gmscript.getWintop() != "Twn" || elento == "Sei"){
                    gmscript.playSe("ng");
                    return;
                }

				gmscript.playSe("dump");

				// The team slot's position is set to -1 and its equipment removed before the slot
				// is nulled, because both calls reach the character through that slot.
				int element = gmscript.getTeamElement(charscript.chardata);

				gmscript.playerData.teamData[element].pos = -1;
				gmscript.playerData.teamData[element].disArm();
				gmscript.playerData.teamData[element] = null;

				// The parent is the root screen. It is destroyed and a fresh team menu is built
				// after the window stack steps back.
				gmscript.backWinstr();
				Instantiate(gmscript.menuTeam);
				Destroy(this.gameObject.transform.parent.gameObject);
			}

            if (this.gameObject.name == "button_chardelete") {
                if(gmscript.getWintop() != "Twn"){
                    gmscript.playSe("ng");
                    return;
                }

                gmscript.playSe("dump");
                gmscript.ischecktouch = 0;

                // Finds the owned character by id, strips its equipment, empties its slot and
                // passes the array to sortCharData. The list menu then replaces this screen, and
                // the return ends Update there. Unlike leaving the team, the "Sei" tag does not
                // block this.
                for(int i = 0;i < gmscript.playerData.charData.Length;i++){
                    if(gmscript.playerData.charData[i].id == charscript.chardata.id){
                        gmscript.playerData.charData[i].disArm();
                        gmscript.playerData.charData[i] = null;

                        gmscript.sortCharData(gmscript.playerData.charData);

                        gmscript.backWinstr();
                        Instantiate(gmscript.menuList);
                        Destroy(this.gameObject.transform.parent.gameObject);
                        return;
                    }
                }
                return;
            }

			// Any object whose name contains "eqinfo" is an equipment slot. The slot number is the
			// last character of the name, so "eqinfo2" stores "2" in selectequipid. "Eim" is
			// appended to windowMode before the list menu replaces this screen.
			if(this.gameObject.name.IndexOf("eqinfo") != -1){
                gmscript.playSe("touch");
				gmscript.windowMode += "Eim";
				gmscript.selectequipid = this.gameObject.name.Substring(this.gameObject.name.Length - 1,1);
				Instantiate(gmscript.menuList);
				Destroy(this.gameObject.transform.parent.gameObject);
			}

            // Skill slots follow the same pattern with "Csk". Like leaving the team, they also
            // require "Twn" on top and no "Sei" tag.
            if(this.gameObject.name.IndexOf("skillinfo") != -1){
                string elento = gmscript.windowMode.Substring(gmscript.windowMode.Length - 6,3);
                if(gmscript.getWintop() != "Twn" || elento == "Sei"){
                    gmscript.playSe("ng");
                    return;
                }

                gmscript.playSe("touch");
                gmscript.windowMode += "Csk";
                gmscript.selectequipid = this.gameObject.name.Substring(this.gameObject.name.Length - 1,1);
                Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
            }

		}
	}

	/// <summary>
	/// Redraws every field from chardata, so it must run on the root after any change to the
	/// character, its position or gmScript.category.
	/// </summary>
	public void UpdataPage(){

		//Character Page Updata
		Texture[] chartextures = null;
		// Sex 0 picks the male job icons and sex 1 the female ones. The chosen array is indexed by
		// job, so job 3 shows the fourth icon.
		if(chardata.sex == 0)chartextures = gmscript.iconjob_m;
		if(chardata.sex == 1)chartextures = gmscript.iconjob_f;

        this.transform.Find("charchip").GetComponent<GUITexture>().texture = chartextures[chardata.job];
        this.transform.Find("name").GetComponent<GUIText>().text = chardata.name[gmscript.systemData.language];
        this.transform.Find("lv").GetComponent<GUIText>().text = ""+chardata.getLv();

		// A pet of -1 blanks the caption. Otherwise the pet's name comes from enemy data whose id
		// is "900" followed by the pet number, so pet 4 reads "9004".
		if(chardata.pet != -1){
			CharData petdata = DataBase.getEnemyData("900"+chardata.pet);
            this.transform.Find("petlv_cap").GetComponent<GUIText>().text = petdata.name[gmscript.systemData.language] + DataBaseText.getText("petno",gmscript.systemData.language) + "LV";
		}else{
            this.transform.Find("petlv_cap").GetComponent<GUIText>().text = "";
		}

        this.transform.Find("petlv").GetComponent<GUIText>().text = ""+chardata.getPetLv();
        this.transform.Find("hp").GetComponent<GUIText>().text = ""+chardata.getHp () + "/" + chardata.getMaxHp ();
        this.transform.Find("sp").GetComponent<GUIText>().text = ""+chardata.getSp () + "/" + chardata.getMaxSp ();
        this.transform.Find("str").GetComponent<GUIText>().text = ""+chardata.getStr();
        this.transform.Find("vit").GetComponent<GUIText>().text = ""+chardata.getVit();
        this.transform.Find("itl").GetComponent<GUIText>().text = ""+chardata.getItl();
        this.transform.Find("dex").GetComponent<GUIText>().text = ""+chardata.getDex();
        this.transform.Find("spr").GetComponent<GUIText>().text = ""+chardata.getSpr();
        this.transform.Find("at").GetComponent<GUIText>().text = ""+chardata.getAt ();
        this.transform.Find("df").GetComponent<GUIText>().text = ""+chardata.getDf ();

        this.transform.Find("fire").GetComponent<GUIText>().text = ""+chardata.getResist1(1);
        this.transform.Find("ice").GetComponent<GUIText>().text = ""+chardata.getResist1(2);
        this.transform.Find("energy").GetComponent<GUIText>().text = ""+chardata.getResist1(3);
        this.transform.Find("poison").GetComponent<GUIText>().text = ""+chardata.getResist1(4);

        this.transform.Find("wing").GetComponent<GUIText>().text = ""+chardata.getResist2(0);
        this.transform.Find("sleep").GetComponent<GUIText>().text = ""+chardata.getResist2(1);
        this.transform.Find("mahi").GetComponent<GUIText>().text = ""+chardata.getResist2(2);
        this.transform.Find("confuse").GetComponent<GUIText>().text = ""+chardata.getResist2(3);
        this.transform.Find("vision").GetComponent<GUIText>().text = ""+chardata.getResist2(4);

        //Team or not
        if (chardata.pos == POS.FRONT) {
            // Front and behind team members get the equip, position and leave buttons, with delete
            // hidden. Characters outside both rows get only the delete button and blank position
            // icons.
            button_equip.SetActive(true);
            button_pos.SetActive(true);
            button_teamout.SetActive(true);
            button_chardelete.SetActive(false);
			this.transform.Find("pos").GetComponent<GUITexture>().texture = gmscript.iconpos[0];
			this.transform.Find("button_changepos").GetComponent<GUITexture>().texture = iconpos[1];
		} else if (chardata.pos == POS.BEHIND) {
            button_equip.SetActive(true);
            button_pos.SetActive(true);
            button_teamout.SetActive(true);
            button_chardelete.SetActive(false);
			this.transform.Find("pos").GetComponent<GUITexture>().texture = gmscript.iconpos[1];
			this.transform.Find("button_changepos").GetComponent<GUITexture>().texture = iconpos[0];
		} else {
            button_chardelete.SetActive(true);
            button_equip.SetActive(false);
            button_pos.SetActive(false);
            button_teamout.SetActive(false);
			this.transform.Find("pos").GetComponent<GUITexture>().texture = null;
			this.transform.Find("button_changepos").GetComponent<GUITexture>().texture = null;
		}

		//close Textes
        person.SetActive (false);
		// Every panel is hidden first, so switching category never leaves the old one showing. At
		// most one is reopened below.
		for (int i = 0; i < 4; i++) {
			eq [i].SetActive (false);
		}
        for(int i = 0;i < 6;i++){
            skill[i].SetActive(false);
        }

		//Select Open Page text
        if (gmscript.category == "person") {
            person.SetActive (true);

            person.transform.Find("job_cap").gameObject.GetComponent<GUIText>().text = DataBaseText.getText("job",gmscript.systemData.language);
            person.transform.Find("jobicon").gameObject.GetComponent<GUITexture>().texture = gmscript.iconjobs [chardata.job];
            person.transform.Find("jobname").gameObject.GetComponent<GUIText>().text = DataBase.jobData [chardata.job].name [gmscript.systemData.language];
            person.transform.Find("joblv").gameObject.GetComponent<GUIText>().text = "" + chardata.getJobLv ();

			//Exp
			person.transform.Find("exp_cap").gameObject.GetComponent<GUIText>().text = DataBaseText.getText("exp",gmscript.systemData.language);

			// The bar is 192 pixels at full, times telretia's scale, and the ratio is capped at 1.
			// For example, 30 of 120 gives 0.25, a 48-pixel bar before scaling. From level 50 the
			// bar is full and the numbers become dashes. The job bar below works the same way from
			// the current job's experience.
			int exp = chardata.charexp; 
			int next = chardata.getNextExp ();
			float par = (float)exp / (float)next;
			if(par > 1f)par = 1f;

			if(chardata.getLv() >= 50){
                person.transform.Find("exp").gameObject.GetComponent<GUIText>().text = "----- / -----";
				Rect expbarpos = person.transform.Find("expbar1").transform.GetComponent<GUITexture> ().pixelInset;
				expbarpos.width = 192f * telretia.getScale ();
				person.transform.Find("expbar1").GetComponent<GUITexture> ().pixelInset = expbarpos;
			}else{
                person.transform.Find("exp").gameObject.GetComponent<GUIText>().text = exp + " / " + next;
				Rect expbarpos = person.transform.Find("expbar1").transform.GetComponent<GUITexture> ().pixelInset;
				expbarpos.width = 192f * par * telretia.getScale ();
				person.transform.Find("expbar1").GetComponent<GUITexture> ().pixelInset = expbarpos;
			}

			//Pro
			person.transform.Find("pro_cap").gameObject.GetComponent<GUIText>().text = DataBaseText.getText("pro",gmscript.systemData.language);

			int proexp = chardata.jobexp[chardata.job]; 
			int nextproexp = chardata.getNextJobExp ();
			float propar = (float)proexp / (float)nextproexp;
			if(propar > 1f)propar = 1f;

			if(chardata.getJobLv() >= 50){
                person.transform.Find("pro").gameObject.GetComponent<GUIText>().text = "----- / -----";
				Rect probarpos = person.transform.Find("probar1").transform.GetComponent<GUITexture> ().pixelInset;
				probarpos.width = 192f * telretia.getScale ();
				person.transform.Find("probar1").GetComponent<GUITexture> ().pixelInset = probarpos;
			}else{
                person.transform.Find("pro").gameObject.GetComponent<GUIText>().text = proexp + " / " + nextproexp;
				Rect probarpos = person.transform.Find("probar1").transform.GetComponent<GUITexture> ().pixelInset;
				probarpos.width = 192f * propar * telretia.getScale ();
				person.transform.Find("probar1").GetComponent<GUITexture> ().pixelInset = probarpos;
			}

			//Init Ijou Icons
			for(int i = 0;i < 8;i++){
                // All eight ailment slots are reset to iconijou[0]. Each nonzero status then fills
                // the next free slot, so statuses 2 and 5 put iconijou[2] in icon0 and iconijou[5]
                // in icon1.
                person.transform.Find("icon"+i).transform.GetComponent<GUITexture>().texture = gmscript.iconijou [0];
            }

            //Set Ijou Icons
            int iconno = 0;
            for(int i = 0;i < chardata.status.Length;i++){
                if(chardata.getStatus(i) != 0){
                    person.transform.Find("icon"+iconno).transform.GetComponent<GUITexture>().texture = gmscript.iconijou[i];
                    iconno++;
                }
            }
		}

		if (gmscript.category == "eq") {
			for(int i = 0;i < 4;i++){
				// Each equipped item id is resolved through the player's item data. Its icon is
				// loaded by name from the item icon folder under Resources.
				ItemData item = gmscript.playerData.getItemDataId(charscript.chardata.eq[i]);
				Texture2D tex = Resources.Load("Images/icon/item/" + item.icon) as Texture2D;
                charscript.eq[i].transform.Find("icon").gameObject.GetComponent<GUITexture>().texture = tex;
                charscript.eq[i].transform.Find("name").gameObject.GetComponent<GUIText>().text = item.getName(gmscript.systemData.language);
                charscript.eq[i].SetActive (true);
			}
		}

        if (gmscript.category == "skill") {
            for(int i = 0;i < 6;i++){
                SkillData sd = DataBase.getSkillDataId(chardata.setskill[i]);

                charscript.skill[i].transform.Find("icon").gameObject.GetComponent<GUITexture>().texture = gmscript.iconskill[sd.icon];
                charscript.skill[i].transform.Find("name").gameObject.GetComponent<GUIText>().text = sd.name[gmscript.systemData.language];
                charscript.skill[i].SetActive (true);
            }
		}
	}

}
