/*◇-----スキル使用データ-----◇*/
public class UseSkillData {
	public SkillData useskill;
	public CharData user;
	/// <summary>
	/// btlScript fills this with a single target.
	/// </summary>
	public CharData[] target;
	public int criticalrate;
}
