/*
 * Opens the clinic counter. It shows three greeting lines in a new text box, removes the guide
 * arrow and moves the tutorial from step 15 to 16. Its buttons step back out, open the cure window
 * by appending "Scc" to windowMode, or open the help page in a browser.
 */
using UnityEngine;

public class MenuClinic : MonoBehaviour{
	
	private telretia2DScript telretia;
	private gmScript gmscript;

	private GameObject textbox;

	void Start(){
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript>();

		textbox = Instantiate(gmscript.winText);
		textbox.transform.parent = this.gameObject.transform;

		Destroy(gmscript.arrow);

		if(gmscript.playerData.tutorial == 15){
			gmscript.playerData.tutorial++;
		}
		
		gmscript.setTextbox(textbox, DataBaseText.getText("cliniccomment0", gmscript.systemData.language), DataBaseText.getText("cliniccomment1", gmscript.systemData.language), DataBaseText.getText("cliniccomment2", gmscript.systemData.language));
	}

	void Update(){
		
	}

	public void buttonExit(){
		gmscript.backWinstr ();
		gmscript.showWindow (this.gameObject);
	}

	public void buttonCure(){
		gmscript.windowMode += "Scc";
		gmscript.showWindow (this.gameObject);
	}

	public void buttonHelp(){
		Application.OpenURL ("http://game-help.example/dungeonrpg/help_jp#clinic");
	}

}
