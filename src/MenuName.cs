/*
 * Handles the character-name screen. Start shows the input prompt in a new text box, and a touch
 * on the male or female button checks gmscript.charname, records the chosen sex and moves on to
 * the job menu.
 */
using UnityEngine;

public class MenuName : MonoBehaviour
{
    telretia2DScript telretia;
    gmScript gmscript;
    GameObject textbox;

    void Start()
    {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

        // Each object with this component gets its own text box, parented under it.
        textbox = Instantiate(gmscript.winText);
        textbox.transform.parent = gameObject.transform;

        gmscript.setTextbox(textbox, DataBaseText.getText("inputcomment0", gmscript.systemData.language), DataBaseText.getText("inputcomment1", gmscript.systemData.language), DataBaseText.getText("inputcomment2", gmscript.systemData.language));
    }

    void Update()
    {
		if (telretia.getTouchDown(gameObject) && gmscript.isCommand) 
		{
			if (gameObject.name == "button_male" || gameObject.name == "button_female") 
			{
				gmscript.playSe ("touch");
				// The name must be non-empty and at most 8 characters. On failure an error sound
				// and message play, and the screen stays open.
				if (gmscript.charname == string.Empty) 
				{
					gmscript.playSe ("ng");
					gmscript.setTextbox (textbox, DataBaseText.getText ("mozikuhaku", gmscript.systemData.language), string.Empty, string.Empty);
					return;
				}
				if (gmscript.charname.Length > 8) 
				{
					gmscript.playSe ("ng");
					gmscript.setTextbox (textbox, DataBaseText.getText ("moziover", gmscript.systemData.language), string.Empty, string.Empty);
					return;
				}
				
				if (gameObject.name == "button_male") 
				{
					gmscript.charsex = 0;
				}
				if (gameObject.name == "button_female") 
				{
					gmscript.charsex = 1;
				}
				
				// Appends "Sjb" to windowMode, then opens the job menu and destroys the parent,
				// which removes the whole name screen.
				gmscript.windowMode = gmscript.windowMode + "Sjb";
				
				Instantiate (gmscript.menuJob);
				Destroy (gameObject.transform.parent.gameObject);
			}
		}
    }

}
