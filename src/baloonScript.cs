using UnityEngine;

/// <summary>
/// Status balloon over a character in battle.
/// </summary>
public class baloonScript : MonoBehaviour {

	public CharData chardata;
}
