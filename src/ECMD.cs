/// <summary>
/// 歩行キャラへの命令 (walkScript.turnWalk).
/// </summary>
public enum ECMD {
	ESCAPE
}
