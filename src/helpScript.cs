using UnityEngine;

public class helpScript : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;
	public string url;

	// Use this for initialization
	void Start () {
		telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
	}

	// Update is called once per frame
	void Update () {
		// Touches are ignored unless command input is currently enabled.
		if(telretia.getTouchDown(gameObject) && gmscript.isCommand == true){
			// The URL is opened on every frame in which a touch-down is reported.
			Application.OpenURL(url);
		}
	}
}
