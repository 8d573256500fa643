using UnityEngine;

/// <summary>
/// Hidden way into the code keypad on the settings screen and the battle menu: the taps on its
/// object count in gmscript.cheattouch, which those screens clear when they open.
/// </summary>
public class cheatTouch : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;
	public GameObject menuCode;

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
	}

	void Update () {
		if (telretia.getTouchDown (gameObject) && gmscript.isCommand) {
			gmscript.cheattouch++;
			if (gmscript.cheattouch >= 5) {
				gmscript.windowMode += "Cod";
				Instantiate (menuCode);
				Destroy (transform.root.gameObject);
			}
		}
	}
}
