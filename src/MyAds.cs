/*
 * Shows one of two promotion panels, alternating each time it opens by flipping systemData.myadsno
 * between 0 and 1. The sprite and text are chosen by language, with 0 using the Japanese set. The
 * download button opens the chosen store page, and close destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

//ステキゲーム
public class myAds : MonoBehaviour {

	private gmScript gmscript;

	[SerializeField] private Image adimage;
	[SerializeField] private Text adtext;
	[SerializeField] private Text adbutton;

	[SerializeField] private Sprite[] adsprite_ja;
	[SerializeField] private Sprite[] adsprite_en;
	private string url;

	// Use this for initialization
	void Start () {
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// Language 0 gets the Japanese label and any other value gets English.
		if(gmscript.systemData.language == 0){
			adbutton.text = "ダウンロード";
		}else{
			adbutton.text = "DOWN LOAD";
		}

		if(gmscript.systemData.myadsno == 0){
			if(gmscript.systemData.language == 0){
				adimage.sprite = adsprite_ja[0];
				adtext.text = "無料・無課金\n新作ダンジョンRPG";
			}else{
				adimage.sprite = adsprite_en[0];
				adtext.text = "Full free\nNew DungeonRPG";
			}
			url = "https://play.google.com/store/apps/details?id=com.example.entericguys";
			// Flipping the counter here makes the next panel show the other promotion.
			gmscript.systemData.myadsno = 1;
		}else if(gmscript.systemData.myadsno == 1){
			if(gmscript.systemData.language == 0){
				adimage.sprite = adsprite_ja[1];
				adtext.text = "無料・無課金\n防衛RPGの続編";
			}else{
				adimage.sprite = adsprite_en[1];
				adtext.text = "Full free\nSequel of DefenseRPG";
			}
			url = "https://play.google.com/store/apps/details?id=com.example.defenserpg2";
			gmscript.systemData.myadsno = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void buttonDownload(){
		Application.OpenURL (url);
	}

	public void close(){
		Destroy (gameObject);
	}
}
