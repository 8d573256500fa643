/*
 * Uploads the locally saved player data to a remote save server, or downloads it back, under an id
 * and password typed by the player. Both actions run through the same steps. The public button
 * method checks the fields and opens a yes/no UIDialog. The dialog's Yes calls back by message
 * name into actionUpload or actionDownload. That method shows the connecting indicator and starts
 * a coroutine that posts a form and reads the text reply. Successful replies are written back into
 * gmScript and saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UICloud : MonoBehaviour
{
	gmScript gmscript;
	string gamename;

	[SerializeField] private InputField id;
	[SerializeField] private InputField pass;
	[SerializeField] private GameObject connecting;

	// Use this for initialization
	void Start ()
	{
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		gamename = "DUNGEONRPG";
		
		// Only null is skipped, so stored empty strings are still copied into the fields.
		if (gmscript.systemData.userid != null) {
			id.text = gmscript.systemData.userid;
		}
		if (gmscript.systemData.userpass != null) {
			pass.text = gmscript.systemData.userpass;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void back ()
	{
		gmscript.playSe ("cancel");
		Destroy (gameObject);
	}
	
	public void upload ()
	{
		if (id.text == string.Empty || pass.text == string.Empty) {
			gmscript.playSe ("ng");
			return;
		}
		gmscript.playSe ("touch");

        GameObject dialog = Instantiate(gmscript.UIDialog);

        // The dialog gets this object and a method name, so its Yes button reaches the private
        // actionUpload through SendMessage; renaming that method breaks the link.
        dialog.GetComponent<UIDialog>().init("YESNO",string.Empty,DataBaseText.getText("dialog_upload", gmscript.systemData.language),gameObject,"actionUpload");
	}
	
	void actionUpload ()
	{
		connecting.SetActive (true);
		StartCoroutine (startUpload ());
	}
	
	IEnumerator startUpload ()
	{
		string path = "https://save-server.example/datamanager/upload.php?";
		
		
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddField ("ACCESSPASS", "ACCESS_PASS_PLACEHOLDER");
		wwwForm.AddField ("GAMEID", gamename);
		wwwForm.AddField ("NAME", id.text);
		wwwForm.AddField ("PASS", pass.text);
		
		string playtext = PlayerPrefs.GetString ("playerdata");
		playtext = playtext.Replace ("\\u", "<u>");
		playtext = playtext.Replace ("'", string.Empty);
		wwwForm.AddField ("PLAYDATA", playtext);

		WWW www = new WWW (path, wwwForm);
		
		using (www) {
			yield return www;
			
			// On a network error only a log entry is written and the indicator hidden, with no
			// dialog; leaving by yield break still disposes the request through the using block.
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.LogError ("www Error:" + www.error);
				connecting.SetActive (false);
				yield break;
			}
			// Only these two exact replies count as success, and only then are the typed id and
			// password stored and saved, so a rejected attempt leaves the stored credentials as
			// they were.
			if (www.text == "NEWRESIST" || www.text == "UPDATED") {
				Debug.Log (www.text);
				gmscript.playSe ("equip");

                GameObject dialog = Instantiate(gmscript.UIDialog);
                dialog.GetComponent<UIDialog>().init("OKONLY",string.Empty,"Updata completed");
				gmscript.systemData.userid = id.text;
				gmscript.systemData.userpass = pass.text;
				gmscript.SaveSystemdata ();
			} else {				
				gmscript.playSe ("error");
                GameObject dialog = Instantiate(gmscript.UIDialog);
                dialog.GetComponent<UIDialog>().init("OKONLY", string.Empty, www.text);
			}
			Debug.Log (www.text);
		
		}
		connecting.SetActive (false);
	}
	
	public void download ()
	{
		if (id.text == string.Empty || pass.text == string.Empty) {
			gmscript.playSe ("ng");
			return;
		}
		gmscript.playSe ("touch");

        GameObject dialog = Instantiate(gmscript.UIDialog);
        dialog.GetComponent<UIDialog>().init("YESNO",string.Empty,DataBaseText.getText("dialog_download", gmscript.systemData.language),gameObject,"actionDownload");
	}
	
	void actionDownload ()
	{
		connecting.SetActive (true);
		StartCoroutine (startDownload ());
	}
	
	IEnumerator startDownload ()
	{
		string path = "https://save-server.example/datamanager/download.php?";
		
		WWWForm wwwForm = new WWWForm ();
		wwwForm.AddField ("ACCESSPASS", "ACCESS_PASS_PLACEHOLDER");
		wwwForm.AddField ("GAMEID", gamename);
		wwwForm.AddField ("NAME", id.text);
		wwwForm.AddField ("PASS", pass.text);

		WWW www = new WWW (path, wwwForm);
		
		using (www) {
			yield return www;
			
			if (!string.IsNullOrEmpty (www.error)) {
				Debug.LogError ("www Error:" + www.error);
				connecting.SetActive (false);
				yield break;
			}
			// Any reply containing ERROR anywhere is shown as is, and this check runs before the
			// marker check.
			if (www.text.IndexOf ("ERROR") > -1) {
				gmscript.playSe ("error");

                GameObject dialog = Instantiate(gmscript.UIDialog);
                dialog.GetComponent<UIDialog>().init("OKONLY", string.Empty, www.text);

            } else {
				string yamitext = www.text;
				// A reply such as "<DOWNLOAD>{...}" loses the marker and is parsed into a new
				// PlayerData that replaces the current one; a reply without the marker gets the
				// fixed ERROR99 dialog.
				if (yamitext.IndexOf ("<DOWNLOAD>") > -1) {
					gmscript.playSe ("equip");

                    GameObject dialog = Instantiate(gmscript.UIDialog);
                    dialog.GetComponent<UIDialog>().init("OKONLY", string.Empty, "Updata completed");
					yamitext = yamitext.Replace ("<u>", "\\u");
					yamitext = yamitext.Replace ("<DOWNLOAD>", string.Empty);
					gmscript.playerData = LitJson.JsonMapper.ToObject<PlayerData> (yamitext);
					// Saved, as the game start loads the player's data from the save.
					gmscript.SavePlayerdata ();
				} else {
					gmscript.playSe ("error");
                    GameObject dialog = Instantiate(gmscript.UIDialog);
                    dialog.GetComponent<UIDialog>().init("OKONLY", string.Empty, "ERROR99");
				}
			}
		}
		connecting.SetActive (false);
	}
}
