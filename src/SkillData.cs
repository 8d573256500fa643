/*◇-----スキルデータ-----◇*/
public class SkillData {
	public string id;
	public string[] name;
	public string[] text;
	public int icon;
	public int sp;
	public int target;	//0 none, 1 self, 2 one ally, 3 first enemy, 4 one enemy (picker), 5 all enemies, 6 all allies, 10 with the pet
	public int user;	//1 anywhere, 2 dungeon, 3 battle, 4 town
	public int type;	//0 none, 1 damage, 2 heal, 3 cure, 4 status, 5 defend, 6 research
	/// <summary>
	/// A damage skill with power 150 deals 150% of the user's attack.
	/// </summary>
	public int power;	//damage: % of the user's attack; heal: HP; status: chance %; defend: % of damage cut
	public int status;	//status index cured or given
	/// <summary>
	/// atri 2 uses the target's resist1[2].
	/// </summary>
	public int atri;	//damage element 0-4 (resist1 index)
}
