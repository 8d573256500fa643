using UnityEngine;

/// <summary>
/// Root of skillPrefab: runs the uses of a skill on their targets.
/// </summary>
public class useScript : MonoBehaviour {

	public void useSkill (UseSkillData[] uses, bool isbattle) {
	}
}
