/*
 * Runs the trap-removal sequence on a chest. removeTrap must be called before Start runs, because
 * it fetches gmScript, opens the text box and starts the frame counter. Start then hangs a balloon
 * over the character doing the work. Update advances the counter once per frame and plays unlock
 * sounds on the way. At frame 200 it settles the trap with a dex roll. Past frame 300 it opens the
 * chest's item list and closes this window.
 */
using UnityEngine;

public class MenuChest : MonoBehaviour{

	private telretia2DScript telretia;
	private gmScript gmscript;
	private GameObject textbox;

	public GameObject baloon;

	private bool isremove = false;
	private int count = 0;
    private int trapno;

	void Awake(){
		//Find scaling
		GameObject.Find ("Main Camera").GetComponent<telretia2DScript>().setScaling (this.gameObject);
	}

	void Start(){
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript>();

        //Instantiate baloon
		GameObject temp = Instantiate(baloon);
		temp.transform.parent = GameObject.Find("Team(Clone)").transform;
		Vector3 pos = GameObject.Find (gmscript.removeman.obj).transform.position;
		pos.y += 2.5f;
		temp.transform.position = pos;
	}

	void Update(){
		if (isremove == true) {

            //Skipped After animation
			if(count > 300 && trapno != 5 && trapno != 6){
                Debug.Log (gmscript.charangechest.trap);
				gmscript.playSe("open");

				count = 0;
				isremove = false;
				gmscript.isCommand = true;
				gmscript.windowMode = gmscript.windowMode + "Cim";
				gmscript.pagemax = 0;
				gmscript.page = 0;

				Instantiate(gmscript.menuList);
				Destroy(GameObject.Find("Baloon_chest(Clone)").gameObject);
				Destroy(gameObject);
			}

            //Resulting process
			if(count == 200){
				int tempdex = gmscript.removeman.getDex ();
				if(gmscript.removeman.job == 5)tempdex = tempdex * 2;
				// Random.Range with ints excludes the upper bound. With traplv 100 and dex 30, the
				// roll is 0 to 99 and fails on 31 to 99. Job 5 doubles dex before the roll.
				if(Random.Range(0, gmscript.charangechest.traplv) > tempdex){
					gmscript.playSe("chestng");
					gmscript.setTextbox(textbox, DataBaseText.getText("trapfailed", gmscript.systemData.language) +
						DataBaseText.getText("trap"+gmscript.charangechest.trap, gmscript.systemData.language), "", "");
                    GameObject.Find("Baloon_chest(Clone)").transform.GetComponent<Animator>().Play("chest_failed");

					//Send Trap Damage
					SkillData sdata = DataBase.getSkillDataId (""+(8000 + (gmscript.charangechest.trap - 1)));
					// A failed roll hits the remover with skill 8000 plus trap minus 1, so trap 3
					// uses "8002".
					CharData[] target = new CharData[] { gmscript.removeman };
					UseSkillData[] us = new UseSkillData[1]; us[0] = new UseSkillData ();
					us[0].useskill = sdata; us[0].user = gmscript.removeman; us[0].target = target; us[0].criticalrate = 0;
					GameObject temps = Instantiate(gmscript.skillPrefab);
					temps.GetComponent<useScript>().useSkill(us ,false);

                    trapno = gmscript.charangechest.trap;
					gmscript.charangechest.trap = 0;
					count++;
				}else{
					gmscript.playSe("chestok");
					gmscript.setTextbox(textbox, DataBaseText.getText("trapsuccess", gmscript.systemData.language), "", "");
					GameObject.Find("Baloon_chest(Clone)").transform.GetComponent<Animator>().Play("chest_success");
					trapno = 0;
					gmscript.charangechest.trap = 0;
					count++;
				}
			}else if(count == 20 || count == 40 || count == 120 || count == 140){
				gmscript.playSe("unlock");
				count++;
			}else{
				count++;
			}
		}
	}

	public void removeTrap(){
        //Access basic classes
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		gmscript.isCommand = false;
		count = 0;

		//Instantiate Window
		isremove = true;
		textbox = Instantiate (gmscript.winText);
		textbox.transform.parent = this.gameObject.transform;
		gmscript.setTextbox (textbox, gmscript.removeman.name [0] + DataBaseText.getText ("trapremoving", gmscript.systemData.language), "", "");
	}

}
