using UnityEngine;

/// <summary>
/// Job screen. The root fills one entry a job ("job1".., job 0 is the enemies'); each entry carries
/// this script too, and touching it makes the new character ("Sjb") or changes selectcharid's job
/// ("Scb"), then the guild opens again.
/// </summary>
public class MenuJob : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

	void Awake () {
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
	}

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// The icons follow the sex of the character being made or changed.
		if (gameObject.name == "MenuJob(Clone)") {
			Texture[] tempJob = gmscript.charsex == 0 ? gmscript.iconjob_m : gmscript.iconjob_f;
			for (int ct = 1; ct < DataBase.jobData.Length; ct++) {
				Transform entry = transform.Find ("job" + ct);
				entry.GetComponent<GUITexture> ().texture = tempJob [ct];
				entry.GetComponent<GUIText> ().text = DataBase.jobData [ct].name [gmscript.systemData.language];
			}
		}
	}

	void Update () {
		if (telretia.getTouchDown (gameObject) && gmscript.isCommand) {
			int job = int.Parse (gameObject.name.Substring (3));
			// A job change to the job it has (charjob, set by the list) changes nothing.
			if (gmscript.getWinstr () == "Scb" && job == gmscript.charjob) {
				gmscript.playSe ("ng");
				return;
			}
			gmscript.playSe ("touch");

			CharData chardata = gmscript.getWinstr () == "Scb" ? gmscript.playerData.getCharDataId (gmscript.selectcharid) : new CharData ();
			chardata.job = job;
			// Skill slot 0 holds the job's own skill, (9 + job) + "00".
			chardata.setskill [0] = "" + (9 + job) + "00";

			if (gmscript.getWinstr () == "Scb") {
				// HP and SP within the new job's maximum.
				chardata.setHp (chardata.getHp ());
				chardata.setSp (chardata.getSp ());
				gmscript.backWinstr ();
			} else {
				// A new character: level 1, full HP and SP, the lowest free id, the first free slot.
				int n = 1;
				while (gmscript.playerData.getCharDataId ("" + n) != null) n++;
				chardata.id = "" + n;
				chardata.name = new string[]{ gmscript.charname, gmscript.charname };
				chardata.sex = gmscript.charsex;
				chardata.hp = chardata.getMaxHp ();
				chardata.sp = chardata.getMaxSp ();
				int slot = System.Array.IndexOf (gmscript.playerData.charData, null);
				// A full roster takes no one.
				if (slot == -1) return;
				gmscript.playerData.charData [slot] = chardata;

				if (gmscript.playerData.tutorial == 1) {
					gmscript.playerData.tutorial = 2;
				}
			}

			gmscript.backWinstr ();
			gmscript.showWindow (transform.parent.gameObject);
		}
	}

}
