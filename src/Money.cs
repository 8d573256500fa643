/*
 * Shows the player's money on this object's TextMesh, refreshing it every frame from gmscript so
 * any change appears within one frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

    // Use this for initialization
    void Awake () {
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
	}

	void Start () {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
        gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();


	}

	// Update is called once per frame
	void Update () {
        // The text is rewritten every frame, not only when the amount changes.
        gameObject.GetComponent<TextMesh>().text = "" + gmscript.playerData.getMoney();
	}

}
