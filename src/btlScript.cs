using UnityEngine;

/// <summary>
/// Battle on "Battle(Clone)", started by MenuDungeon.startBattle with the floor's enemies in
/// playerData.enemyData. The living members act in team order from the command menu, then each
/// living enemy uses one of its skills on a living member, and a new round begins.
/// </summary>
public class btlScript : MonoBehaviour {

	public CharData actionchar;

	private gmScript gmscript;
	private int turn;	// team slot of actionchar

	void Start () {
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		// The box that the skills write into (setTextbox(null, ...)) while the battle lasts.
		Instantiate (gmscript.winText).transform.parent = transform;
		turn = -1;
		startAction ();
	}

	/// <summary>
	/// Ends the turn: the next living member gets the command menu, after the last one the enemies
	/// act. All enemies down wins the battle, all members down loses it.
	/// </summary>
	public void startAction () {
		CharData[] team = gmscript.playerData.teamData;
		Destroy (GameObject.Find ("MarkInfo(Clone)"));
		if (!System.Array.Exists (gmscript.playerData.enemyData, isAlive)) {
			winBattle ();
			return;
		}
		if (!System.Array.Exists (team, isAlive)) {
			loseBattle ();
			return;
		}
		if (turn == -1) {
			// A new round: the defending of the round before is over.
			foreach (CharData chr in team) {
				if (chr != null) {
					chr.defend = 0;
				}
			}
		}
		do {
			turn++;
		} while (turn < team.Length && !isAlive (team [turn]));
		if (turn == team.Length) {
			actionEnemy ();
			return;
		}
		actionchar = team [turn];
		gmscript.selectcharid = actionchar.id;
		gmscript.windowMode = "Btl";
		Instantiate (gmscript.menuBattle [gmscript.systemData.buttontype]);
	}

	/// <summary>
	/// The weapon's skill (askill of the item in eq[0]) on the target, or on the first living enemy.
	/// </summary>
	public void actionAttack (CharData target) {
		if (target == null) {
			target = System.Array.Find (gmscript.playerData.enemyData, isAlive);
		}
		useSkill (actionchar, DataBase.getSkillDataId (gmscript.playerData.getItemDataId (actionchar.eq [0]).askill), target, true);
	}

	/// <summary>
	/// A roll under escaperate ends the battle; otherwise the next try is harder and the enemies act.
	/// </summary>
	public void actionEscape (int escaperate) {
		if (Random.Range (0, 100) < escaperate) {
			backDungeon ();
		} else {
			gmscript.playerData.escapenum++;
			actionEnemy ();
		}
	}

	// Each living enemy uses one of its skills on a living member; then a new round.
	private void actionEnemy () {
		foreach (CharData enemy in gmscript.playerData.enemyData) {
			CharData[] living = System.Array.FindAll (gmscript.playerData.teamData, isAlive);
			if (isAlive (enemy) && living.Length > 0) {
				string[] skills = System.Array.FindAll (enemy.setskill, id => id != "0000");
				useSkill (enemy, DataBase.getSkillDataId (skills [Random.Range (0, skills.Length)]), living [Random.Range (0, living.Length)], false);
			}
		}
		turn = -1;
		startAction ();
	}

	// The skill through the skillPrefab's useScript; in battle (isbattle) it hands the turn on.
	private void useSkill (CharData user, SkillData skill, CharData target, bool isbattle) {
		UseSkillData[] uses = { new UseSkillData () };
		uses [0].useskill = skill;
		uses [0].user = user;
		uses [0].target = new CharData[]{ target };
		Instantiate (gmscript.skillPrefab).GetComponent<useScript> ().useSkill (uses, isbattle);
	}

	// The living members gain the enemies' experience (charexp and jobexp of their job); their money
	// is added.
	private void winBattle () {
		foreach (CharData enemy in gmscript.playerData.enemyData) {
			if (enemy != null) {
				foreach (CharData chr in System.Array.FindAll (gmscript.playerData.teamData, isAlive)) {
					chr.charexp += enemy.charexp;
					chr.jobexp [chr.job] += enemy.charexp;
				}
				gmscript.playerData.changeMoney (enemy.money);
			}
		}
		backDungeon ();
	}

	private void backDungeon () {
		gmscript.windowMode = "Dgn";
		Instantiate (gmscript.menuDungeon [gmscript.systemData.buttontype]);
		Destroy (gameObject);
	}

	// Carried back to town, as MenuDungeon.buttonTown does.
	private void loseBattle () {
		gmscript.backTown (gameObject);
	}

	private static bool isAlive (CharData chr) {
		return chr != null && chr.getStatus (1) == 0;
	}
}
