/// <summary>
/// 隊列: the values of CharData.pos for a team member; a character outside the team has -1.
/// </summary>
public static class POS {
	public const int FRONT = 0;
	public const int BEHIND = 1;
}
