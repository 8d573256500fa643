using UnityEngine;

public class logoScript : MonoBehaviour {

	private gmScript gmscript;
	public GameObject admob;
	private int count;

	// Use this for initialization
	void Start () {
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
		count = 0;
	}

	// Update is called once per frame
	void Update () {
		// After 201 frames the title and the ad object are created and the logo removes itself.
		if (count > 200) {
			Instantiate(gmscript.titlePrefab);
			Instantiate (admob);
			// タイトル生成
			Destroy (gameObject);
			count = 0;
		}
		else {
			count++;
		}
	}
}
