using UnityEngine;

/// <summary>
/// Battle on "Battle(Clone)": whose turn it is and the battle's actions.
/// </summary>
public class btlScript : MonoBehaviour {

	public CharData actionchar;

	public void startAction () {
	}

	public void actionAttack (CharData target) {
	}

	public void actionEscape (int escaperate) {
	}
}
