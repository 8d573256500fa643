using UnityEngine;

/// <summary>
/// Root of skillPrefab: runs the uses of a skill on their targets.
/// </summary>
public class useScript : MonoBehaviour {

	/// <summary>
	/// Damage (type 1: power % of the user's attack less half the target's defence, at least 1; a
	/// member at 0 HP is down) or a status (type 4: power % chance) on each target, written in the
	/// text box shown last; then this object goes.
	/// </summary>
	public void useSkill (UseSkillData[] uses, bool isbattle) {
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		int lang = gmscript.systemData.language;
		foreach (UseSkillData use in uses) {
			SkillData skill = use.useskill;
			foreach (CharData target in use.target) {
				if (target == null) {
					continue;
				}
				string text = target.name [lang];
				if (skill.type == 1) {
					int damage = System.Math.Max (1, use.user.getAt () * skill.power / 100 - target.getDf () / 2);
					target.setHp (target.getHp () - damage);
					if (target.getHp () == 0) {
						target.status [1] = 1;
					}
					text += " " + damage + DataBaseText.getText ("damage", lang);
				} else if (skill.type == 4 && Random.Range (0, 100) < skill.power) {
					target.status [skill.status] = 1;
					text += " " + skill.text [lang];
				}
				gmscript.setTextbox (null, skill.name [lang], text, "");
			}

			// Traps 5 and 6 do not go back to the loot list (MenuChest): the alarm calls a battle and
			// the teleporter sends the team to the floor's start; both close the chest screen.
			if (skill.id == "8004" || skill.id == "8005") {
				int[] place = gmscript.playerData.placeData;
				if (skill.id == "8005") {
					place [2] = DataBase.dungeonData [place [0]].floorData [place [1]].start [0];
					place [3] = DataBase.dungeonData [place [0]].floorData [place [1]].start [1];
				}
				gmscript.isCommand = true;
				Destroy (GameObject.Find ("Baloon_chest(Clone)"));
				Destroy (GameObject.Find ("MenuChest(Clone)"));
				GameObject menu = Instantiate (gmscript.menuDungeon [gmscript.systemData.buttontype]);
				gmscript.setTextbox (null, skill.name [lang], skill.text [lang], "");
				if (skill.id == "8004") {
					menu.GetComponent<MenuDungeon> ().startBattle ();
				}
			}
		}
		Destroy (gameObject);
	}
}
