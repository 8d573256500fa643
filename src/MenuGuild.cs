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

		textbox = Instantiate (gmscript.winText);
		textbox.transform.parent = gameObject.transform;
	}

	/// <summary>
	/// The team, the roster, the job change, the items and the skills add their code to windowMode
	/// and open through showWindow.
	/// </summary>
	public void buttonTeam(){
		gmscript.windowMode += "Ctm";
		gmscript.showWindow (gameObject);
	}

	public void buttonChar(){
		openList ("Sic");
	}

	// The name entry has no code of its own: MenuName adds "Sjb" when it opens the job screen.
	public void buttonName(){
		Instantiate (gmscript.menuName);
		Destroy (gameObject);
	}

	public void buttonJob(){
		openList ("Sjc");
	}

	public void buttonItem(){
		openList ("Uim");
	}

	public void buttonSkill(){
		openList ("Ssc");
	}

	// The lists start on their first page.
	private void openList(string code){
		gmscript.page = 0;
		gmscript.windowMode += code;
		gmscript.showWindow (gameObject);
	}

}
