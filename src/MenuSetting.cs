/*
 * Settings menu whose buttons share this component and branch on their object name. Start sets
 * each button's texture from systemData and resets the touch counters. Update handles back to
 * title, sound, language, button type, saving, data deletion and the help page. After a language
 * or button type change the setting is saved and the whole menu is rebuilt, so every button
 * redraws.
 */
using UnityEngine;

public class MenuSetting : MonoBehaviour
{
    telretia2DScript telretia;
    gmScript gmscript;
    GameObject textbox;

    public Texture soundon;
    public Texture soundoff;
    public Texture[] language;
    public Texture[] buttontype;

    void Awake()
    {
        GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
    }

    void Start()
    {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// Each object gets its own text box, but the buttons later write to the one owned by the
		// parent's MenuSetting.
		textbox = Instantiate(gmscript.winText);
		textbox.transform.parent = gameObject.transform;

        Destroy(gmscript.arrow);

        // At tutorial step 5 the menu prompts the player to save, and button_datasave then
        // advances the step to 6.
        if(gmscript.playerData.tutorial == 5)
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("letssave2", gmscript.systemData.language),
                DataBaseText.getText("letssave3", gmscript.systemData.language), string.Empty);
        }

        if (gameObject.name == "button_sound" && gmscript.systemData.sound)
        {
			gameObject.GetComponent<GUITexture>().texture = soundon;
		}
        if (gameObject.name == "button_sound" && !gmscript.systemData.sound)
        {
			gameObject.GetComponent<GUITexture>().texture = soundoff;
		}
		// Reset on every Start, so reopening the menu restarts the three-tap delete confirmation.
		gmscript.cheattouch = 0;
		gmscript.ischecktouch = 0;
		if (gameObject.name == "button_language") 
		{
			gameObject.GetComponent<GUITexture>().texture = language[gmscript.systemData.language];
		}
		if (gameObject.name == "button_type") 
		{
			gameObject.GetComponent<GUITexture>().texture = buttontype[gmscript.systemData.buttontype];
		}
    }

    void Update()
    {
		if (telretia.getTouchDown(gameObject) && gmscript.isCommand) 
		{
			if(gameObject.name == "button_backtitle")
			{
				gmscript.playSe("touch");
				gmscript.stopBGM ();

				gmscript.windowMode = "Ttl";
				
				// Looks up the screens that may be open by name and passes them to ShiftScreen
				// with the title prefab and this menu's parent. No BGM is given for the title
				// here.
				GameObject[] delscreen = new GameObject[] {GameObject.Find("Town(Clone)"), GameObject.Find("Dungeon(Clone)"), GameObject.Find("Screen(Clone)"), GameObject.Find("Team(Clone)")};
				int move = 30;
				GameObject[] showscreen1 = new GameObject[] {gmscript.titlePrefab};
				int wait1 = 0;
				string bgm1 = null;
				GameObject[] showscreen2 = null;
				int wait2 = 0;
				string bgm2 = null;
				GameObject[] delobj = new GameObject[]{gameObject.transform.parent.gameObject};
				gmscript.ShiftScreen(delscreen, move, showscreen1, wait1, bgm1, showscreen2, wait2, bgm2, delobj, false, false);
			}
			if (gameObject.name == "button_sound") 
			{
				// Toggles systemData.sound, the button texture and the mute flags on the
				// "BGM(Clone)" and "SE" sources, then saves.
				if (gmscript.systemData.sound) 
				{
					GameObject.Find ("BGM(Clone)").GetComponent<AudioSource> ().mute = false;
					GameObject.Find ("SE").GetComponent<AudioSource> ().mute = false;
					gmscript.playSe ("touch");
					gameObject.GetComponent<GUITexture> ().texture = soundoff;
					gmscript.systemData.sound = false; 
					
				} 
				else 
				{
					GameObject.Find ("BGM(Clone)").GetComponent<AudioSource> ().mute = true;
					GameObject.Find ("SE").GetComponent<AudioSource> ().mute = true;
					gameObject.GetComponent<GUITexture> ().texture = soundon;
					gmscript.systemData.sound = true;
				}
				gmscript.SaveSystemdata ();
			}
			if (gameObject.name == "button_language") 
			{
				gmscript.playSe ("touch");
				// Toggles between 0 and 1. Any other value is left unchanged.
				if (gmscript.systemData.language == 0) 
				{
					gmscript.systemData.language = 1;
				} 
				else if (gmscript.systemData.language == 1) 
				{
					gmscript.systemData.language = 0;
				}
				gmscript.SaveSystemdata ();
				// Rebuilding the menu makes every button's Start reload its texture for the new
				// value.
				Instantiate (gmscript.menuSetting);
				Destroy (gameObject.transform.parent.gameObject);
			}
			if (gameObject.name == "button_type") 
			{
				gmscript.playSe ("touch");
				if (gmscript.systemData.buttontype == 0) 
				{
					gmscript.systemData.buttontype = 1;
				} 
				else if (gmscript.systemData.buttontype == 1) 
				{
					gmscript.systemData.buttontype = 0;
				}
				gmscript.SaveSystemdata ();
				Instantiate (gmscript.menuSetting);
				Destroy (gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "button_datasave")
			{
                if(gmscript.playerData.tutorial == 5)
                {
                    gmscript.playerData.tutorial = 6;
                }
				gmscript.SavePlayerdata();
				gmscript.SaveSystemdata();
				gmscript.playSe("chestok");
				// Messages go to the parent menu's text box rather than the button's own.
				gmscript.setTextbox(gameObject.transform.parent.gameObject.GetComponent<MenuSetting>().textbox,
					DataBaseText.getText("datasave", gmscript.systemData.language), string.Empty, string.Empty);
			}
			if (gameObject.name == "button_datadelete") 
			{
				gmscript.playSe("touch");
				// Deletion takes three taps. The first shows the warning and sets the counter to
				// 1, the second only raises it to 2, and the third deletes.
				if (gmscript.ischecktouch == 0) 
				{
					gmscript.setTextbox (gameObject.transform.parent.gameObject.GetComponent<MenuSetting>().textbox,
						DataBaseText.getText("checkdeldata0", gmscript.systemData.language),
						DataBaseText.getText("checkdeldata1", gmscript.systemData.language),
						DataBaseText.getText("checkdeldata2", gmscript.systemData.language));
					gmscript.ischecktouch += 1;
				} 
				else if (gmscript.ischecktouch == 2) 
				{
					// Writes null under the "playerdata" key, resets the counter, then runs the
					// same title transition as button_backtitle.
					PlayerPrefs.SetString ("playerdata", null);
					gmscript.ischecktouch = 0;


					gmscript.windowMode = "Ttl";
					
					GameObject[] delscreen = new GameObject[] {GameObject.Find("Town(Clone)"), GameObject.Find("Dungeon(Clone)"), GameObject.Find("Screen(Clone)"), GameObject.Find("Team(Clone)")};
					int move = 30;
					GameObject[] showscreen1 = new GameObject[] {gmscript.titlePrefab};
					int wait1 = 0;
					// Unlike back-to-title, this plays the "title" BGM with the title screen.
					string bgm1 = "title";
					GameObject[] showscreen2 = null;
					int wait2 = 0;
					string bgm2 = null;
					GameObject[] delobj = new GameObject[] {gameObject.transform.parent.gameObject};
					gmscript.ShiftScreen(delscreen, move, showscreen1, wait1, bgm1, showscreen2, wait2, bgm2, delobj, false, false);
				}
				else
				{
					gmscript.ischecktouch ++;
				}
			}
            if (gameObject.name == "button_helpsite")
            {
                gmscript.playSe("touch");
                // Opens the help page in the system browser.
                Application.OpenURL("http://studio.example/dungeonrpg/help_jp");
            }
		}
    }
}
