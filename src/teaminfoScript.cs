/*
 * Shows each team member's name, HP and SP on GUIText children named CharName, CharHp and CharSp
 * followed by the slot index. The colors reflect each member's state. It rescales itself through
 * the camera's telretia2DScript on Awake. Only the object named TeamInfo fills itself on Start;
 * other copies wait for updataTeaminfo to be called.
 */
using UnityEngine;

public class teaminfoScript : MonoBehaviour
{
	telretia2DScript telretia;
	gmScript gmscript;

	void Awake ()
	{
		// This uses the scaling value that telretia2DScript works out in its own Awake; if that
		// Awake has not run yet, the factor is still 1.
		GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ().setScaling (gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		
		if (gameObject.name == "TeamInfo") {
			updataTeaminfo ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void updataTeaminfo ()
	{
		for (int i = 0; i < gmscript.playerData.teamData.Length; i++) {
			// Each slot index needs a matching child; Find returns null for a missing one, and the
			// .gameObject call on it then throws.
			GameObject obj = gameObject.transform.Find ("CharName" + i).gameObject;
			if (gmscript.playerData.teamData [i] != null) {
				bool sflag = false;
				// Status indices 3 to 24 are scanned and any nonzero one turns the name magenta; a
				// nonzero status 1 takes priority and turns name, HP and SP red.
				for (int n = 3; n < 25; n++) {
					if (gmscript.playerData.teamData [i].getStatus (n) != 0) {
						sflag = true;
						break;
					}
				}
				
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					obj.transform.GetComponent<GUIText> ().color = Color.red;
				} else if (sflag) {					
					obj.transform.GetComponent<GUIText> ().color = Color.magenta;
				} else {
					obj.transform.GetComponent<GUIText> ().color = Color.white;
				}
				obj.transform.GetComponent<GUIText> ().text = gmscript.playerData.teamData [i].name [0];
			} else {
				obj.transform.GetComponent<GUIText> ().text = string.Empty;
			}
			obj = gameObject.transform.Find ("CharHp" + i).gameObject;
			if (gmscript.playerData.teamData [i] != null) {
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					obj.transform.GetComponent<GUIText> ().color = Color.red;
				} else if (0.25f >= (float)gmscript.playerData.teamData [i].getHp () / (float)gmscript.playerData.teamData [i].getMaxHp ()) {
					obj.transform.GetComponent<GUIText> ().color = new Color (1, 0.7f, 0.7f, 1);
				} else {
					obj.transform.GetComponent<GUIText> ().color = Color.white;
				}
				// Empty slots get empty text but keep whatever color they had before.
				obj.transform.GetComponent<GUIText> ().text = gmscript.playerData.teamData [i].getHp () + "/" + gmscript.playerData.teamData [i].getMaxHp ();
			} else {
				obj.transform.GetComponent<GUIText> ().text = string.Empty;
			}
			obj = gameObject.transform.Find ("CharSp" + i).gameObject;
			
			if (gmscript.playerData.teamData [i] != null) {
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					obj.transform.GetComponent<GUIText> ().color = Color.red;
				} else {
					obj.transform.GetComponent<GUIText> ().color = Color.white;
				}
				obj.transform.GetComponent<GUIText> ().text = gmscript.playerData.teamData [i].getSp () + "/" + gmscript.playerData.teamData [i].getMaxSp ();
			} else {
				obj.transform.GetComponent<GUIText> ().text = string.Empty;
			}
		}
	}
}
