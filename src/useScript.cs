using UnityEngine;

/// <summary>
/// Root of skillPrefab: runs the uses of a skill on their targets.
/// </summary>
public class useScript : MonoBehaviour {

	public GameObject menuReasearch;

	/// <summary>
	/// Damage (type 1: power % of the user's attack less half the target's defence, at least 1; a
	/// member at 0 HP is down), a status (type 4: power % chance), healing (type 2: power HP, not to
	/// one who is down), a cure (type 3: clears the status), defending (type 5: the user takes power %
	/// less damage for the round) or research (type 6: the enemy's panel) on each target, written in
	/// the text box shown last; then this object goes.
	/// </summary>
	public void useSkill (UseSkillData[] uses, bool isbattle) {
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		int lang = gmscript.systemData.language;
		foreach (UseSkillData use in uses) {
			SkillData skill = use.useskill;
			foreach (CharData slot in use.target) {
				// An empty slot of a skill on oneself (target 1, as the battle menu's defend) is the user.
				CharData target = slot ?? (skill.target == 1 ? use.user : null);
				if (target == null) {
					continue;
				}
				string text = target.name [lang];
				if (skill.type == 1) {
					int damage = System.Math.Max (1, use.user.getAt () * skill.power / 100 - target.getDf () / 2);
					// A critical hit (criticalrate %) doubles it; a defender takes its defend % less.
					if (use.criticalrate > 0 && Random.Range (0, 100) < use.criticalrate) {
						damage *= 2;
					}
					damage -= damage * target.defend / 100;
					target.setHp (target.getHp () - damage);
					if (target.getHp () == 0) {
						target.status [1] = 1;
					}
					text += " " + damage + DataBaseText.getText ("damage", lang);
				} else if (skill.type == 4 && Random.Range (0, 100) < skill.power) {
					target.status [skill.status] = 1;
					text += " " + skill.text [lang];
				} else if (skill.type == 2 && target.status [1] == 0) {
					int hp = target.getHp ();
					target.setHp (hp + skill.power);
					text += " HP+" + (target.getHp () - hp);
				} else if (skill.type == 3) {
					target.status [skill.status] = 0;
					text += " " + skill.text [lang];
				} else if (skill.type == 5) {
					text += " " + skill.text [lang];
				} else if (skill.type == 6) {
					Instantiate (menuReasearch).GetComponent<MenuReasearch> ().startResearch (target);
				}
				gmscript.setTextbox (null, skill.name [lang], text, "");
			}
			if (skill.type == 5) {
				use.user.defend = skill.power;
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
		// What the uses changed shows at once on the dungeon's team panels.
		GameObject team = GameObject.Find ("Team(Clone)");
		if (team) {
			team.GetComponent<teamstatusScript> ().updataTeaminfo ();
			team.transform.Find ("TeamInfo").GetComponent<teaminfoScript> ().updataTeaminfo ();
		}
		// In battle the turn goes on; after research it goes on when its panel closes.
		if (isbattle && uses [0].useskill.type != 6) {
			GameObject.Find ("Battle(Clone)").GetComponent<btlScript> ().startAction ();
		}
		Destroy (gameObject);
	}
}
