/*
 * Fills uGUI Text arrays with each team member's name, HP and SP. It uses the same color rules as
 * teaminfoScript: red for a nonzero status 1, magenta for any nonzero status 3 to 24, and pink HP
 * at or below a quarter. It refreshes once on Start, and again whenever updataTeaminfo is called.
 */
using UnityEngine;

public class teamstatusScript : MonoBehaviour
{
	gmScript gmscript;
	[SerializeField] private UnityEngine.UI.Text[] CharName;
	[SerializeField] private UnityEngine.UI.Text[] HP;
	[SerializeField] private UnityEngine.UI.Text[] SP;

	void Start ()
	{
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		updataTeaminfo ();
	}
	
	void Update ()
	{
	}
	
	public void updataTeaminfo ()
	{
		// CharName, HP and SP are indexed by team slot, so each must have at least as many entries
		// as teamData.
		for (int i = 0; i < gmscript.playerData.teamData.Length; i++) {
			if (gmscript.playerData.teamData [i] != null) {
				bool sflag = false;
				for (int n = 3; n < 25; n++) {
					if (gmscript.playerData.teamData [i].getStatus (n) != 0) {
						sflag = true;
						break;
					}
				}
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					CharName[i].color = Color.red;
				} else if (sflag) {
                    CharName[i].color = Color.magenta;
				} else {
                    CharName[i].color = Color.white;
				}
                CharName[i].text = gmscript.playerData.teamData [i].name [0];
			} else {
                CharName[i].text = string.Empty;
			}
			if (gmscript.playerData.teamData [i] != null) {
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					HP[i].color = Color.red;
				} else if (0.25f >= (float)gmscript.playerData.teamData [i].getHp () / (float)gmscript.playerData.teamData [i].getMaxHp ()) {
					HP[i].color = new Color (1, 0.7f, 0.7f, 1);
				} else {
					HP[i].color = Color.white;
				}
                HP[i].text = gmscript.playerData.teamData [i].getHp () + "/" + gmscript.playerData.teamData [i].getMaxHp ();
			} else {
                HP[i].text = string.Empty;
			}
			
			if (gmscript.playerData.teamData [i] != null) {
				if (gmscript.playerData.teamData [i].getStatus (1) != 0) {
					SP[i].color = Color.red;
				} else {
					SP[i].color = Color.white;
				}
                SP[i].text = gmscript.playerData.teamData [i].getSp () + "/" + gmscript.playerData.teamData [i].getMaxSp ();
			} else {
                SP[i].text = string.Empty;
			}
		}
	}
}
