using UnityEngine;

/// <summary>
/// Enemy picker ("Sde" / "Sse"). The root names the living enemies on the entries "enemy0".. (one a
/// slot of playerData.enemyData) and hides the others; each entry carries this script too, and
/// touching it makes that enemy the target of the weapon attack ("Sde") or of the chosen skill or
/// item ("Sse").
/// </summary>
public class MenuEnemy : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

	void Awake () {
		GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ().setScaling (gameObject);
	}

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		if (gameObject.name == "MenuEnemy(Clone)") {
			CharData[] enemy = gmscript.playerData.enemyData;
			for (int i = 0; i < enemy.Length; i++) {
				Transform entry = transform.Find ("enemy" + i);
				if (enemy [i] == null || enemy [i].getStatus (1) != 0) {
					entry.gameObject.SetActive (false);
				} else {
					entry.GetComponent<GUIText> ().text = enemy [i].name [gmscript.systemData.language];
				}
			}
		}
	}

	void Update () {
		if (telretia.getTouchDown (gameObject) && gmscript.isCommand) {
			gmscript.playSe ("touch");
			btlScript btlscript = GameObject.Find ("Battle(Clone)").GetComponent<btlScript> ();
			CharData[] target = { gmscript.playerData.enemyData [int.Parse (gameObject.name.Substring (5))] };
			if (gmscript.getWinstr () == "Sde") {
				btlscript.actionAttack (target [0]);
			} else if (gmscript.selectskillid != string.Empty) {
				gmscript.useSkill (DataBase.getSkillDataId (gmscript.selectskillid), btlscript.actionchar, target, transform.parent.gameObject);
			} else {
				gmscript.useItem (gmscript.playerData.getItemDataId (gmscript.selectitemid), btlscript.actionchar, target, transform.parent.gameObject);
			}
			Destroy (transform.parent.gameObject);
		}
	}
}
