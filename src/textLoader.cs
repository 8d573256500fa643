using UnityEngine;

public class textLoader : MonoBehaviour
{
	[SerializeField] private string textid;
	
	// Use this for initialization
	void Start ()
	{
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		UnityEngine.UI.Text instance=GetComponent<UnityEngine.UI.Text>();
		
		// Without a Text component, or with an empty textid, the editor text stays.
		if (instance != null && textid!=string.Empty) {
			instance.text = DataBaseText.getText (textid, gmscript.systemData.language);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
