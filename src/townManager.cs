using UnityEngine;

public class townManager : MonoBehaviour
{
	gmScript gmscript;
	[SerializeField] private GameObject iconbagover;

	// Use this for initialization
	void Start ()
	{
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The bag-over icon shows only when items exceed the limit. Reaching the limit exactly
		// keeps it hidden.
		if (gmscript.playerData.getItemNum () > gmscript.playerData.getTeamItemRemitNum ()) {
			iconbagover.SetActive (true);
		} else {
			iconbagover.SetActive (false);
		}
	}
}
