using UnityEngine;

//ギルドメニュー
public class MenuGuild : MonoBehaviour {

	private gmScript gmscript;

	private GameObject textbox;

	void Awake () {
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
	}

	void Start () {
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		textbox = Instantiate (gmscript.winText) as GameObject;
		textbox.transform.parent = gameObject.transform;
	}

	/// <summary>
	/// The team, the roster and the job change add their code to windowMode and open through
	/// showWindow; the lists start on their first page.
	/// </summary>
	public void buttonTeam(){
		gmscript.windowMode += "Ctm";
		gmscript.showWindow (gameObject);
	}

	public void buttonChar(){
		gmscript.page = 0;
		gmscript.windowMode += "Sic";
		gmscript.showWindow (gameObject);
	}

	// The name entry has no code of its own: MenuName adds "Sjb" when it opens the job screen.
	public void buttonName(){
		Instantiate (gmscript.menuName);
		Destroy (gameObject);
	}

	public void buttonJob(){
		gmscript.page = 0;
		gmscript.windowMode += "Sjc";
		gmscript.showWindow (gameObject);
	}

	// The bag's items to use, and the team list of who uses a skill.
	public void buttonItem(){
		gmscript.page = 0;
		gmscript.windowMode += "Uim";
		gmscript.showWindow (gameObject);
	}

	public void buttonSkill(){
		gmscript.page = 0;
		gmscript.windowMode += "Ssc";
		gmscript.showWindow (gameObject);
	}

}
