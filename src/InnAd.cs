using UnityEngine;

public class InnAd : MonoBehaviour {

	private telretia2DScript telretia;
	private gmScript gmscript;

	// Use this for initialization
	void Start () {
		telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
	}

	// Update is called once per frame
	void Update () {
		// 1ヨッキでアクションを閉じる
		if(telretia.getTouchDown(gameObject)){
			gmscript.isCommand = true;
			// The parent is deactivated rather than destroyed, so it can be shown again.
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}
