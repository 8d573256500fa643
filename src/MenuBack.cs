using UnityEngine;

/// <summary>
/// Back button of a screen: closes it and returns to the screen before, as MenuInn's buttonExit
/// does.
/// </summary>
public class MenuBack : MonoBehaviour {

	public void buttonBack () {
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		gmscript.playSe ("cancel");
		gmscript.backWinstr ();
		gmscript.showWindow (transform.root.gameObject);
	}
}
