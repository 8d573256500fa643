/*◇-----職業データ-----◇*/
public class JobData {
	public string[] name;
	public int hp;			//per level
	public int sp;			//per level
	public int str;
	public int vit;
	public int itl;
	public int dex;
	public int spr;
	/// <summary>
	/// skill[0] comes at job level 2, skill[1] at 3.
	/// </summary>
	public string[] skill;	//learned at job level 2, 3, ...
}
