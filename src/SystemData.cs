/*◇-----システムデータ-----◇*/
public class SystemData {
	/// <summary>
	/// Also the index into the per-language string arrays.
	/// </summary>
	public int language;	//0 日本語 / 1 English
	public int buttontype;	//menuBattle / menuDungeon layout
	public bool sound;		//true = muted
	public int review;		//0 not asked / 1 accepted / 2 declined
	public int myadsno;
	public string userid;
	public string userpass;
}
