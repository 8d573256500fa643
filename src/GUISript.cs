/*
 * Destroys its object once a frame count passes delete_time, which Start halves by integer
 * division when automode and the manager's isauto are both true; a zero limit never destroys. An
 * object named "camp" is removed at once outside window top "Dgn" or when placeData[0] is 3.
 */
using UnityEngine;

public class GUISript : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

	public bool automode;
	public int delete_time;
	private int count;

	void Awake()  {
	    GameObject.Find("Main Camera").GetComponent<telretia2DScript> ().setScaling (gameObject);
	}

	// Use this for initialization
	void Start () {
		telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		if (automode && gmscript.isauto) {
			delete_time = delete_time / 2;
		}
		count = 0;
		if (gameObject.name == "camp") {
			if (gmscript.getWintop () != "Dgn" || gmscript.playerData.placeData [0] == 3) {
				Destroy (gameObject);
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// With delete_time 10, eleven Updates raise count to 11 and the twelfth destroys the
		// object.
		if (delete_time != 0 && count > delete_time) {
			Destroy (gameObject);
			count = 0;
		}
		else {
			count++;
		}
	}
}
