using UnityEngine;

/// <summary>
/// Status balloon over a character in battle: the icon of its first status set (from index 1;
/// MenuBattle makes a balloon only for a character with one).
/// </summary>
public class baloonScript : MonoBehaviour {

	public CharData chardata;

	void Start () {
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		GetComponent<GUITexture> ().texture = gmscript.iconijou [System.Array.FindIndex (chardata.status, 1, s => s != 0)];
	}
}
