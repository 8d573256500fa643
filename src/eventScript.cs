using UnityEngine;

/// <summary>
/// On the event-item list ("Uei"): uses an event item on the event cell.
/// </summary>
public class eventScript : MonoBehaviour {

	/// <summary>
	/// The item the cell's event needs sets its flag, leaves eventitemData and the party is back in
	/// the dungeon; any other item is refused.
	/// </summary>
	public void useEventItem (ItemData itemdata) {
		gmScript gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
		int[] place = gmscript.playerData.placeData;
		foreach (FloorEvent ev in DataBase.dungeonData [place [0]].floorData [place [1]].events) {
			if (ev.place [0] == place [2] && ev.place [1] == place [3] && ev.itemid == itemdata.id) {
				gmscript.playSe ("unlock");
				gmscript.playerData.eventflg [ev.flag] = 1;
				gmscript.playerData.eventitemData [System.Array.FindIndex (gmscript.playerData.eventitemData, item => item != null && item.id == ev.itemid)] = null;
				gmscript.backWinstr ();
				gmscript.showWindow (gameObject);
				gmscript.setTextbox (null, itemdata.name [gmscript.systemData.language] + DataBaseText.getText ("eventopen", gmscript.systemData.language), "", "");
				return;
			}
		}
		gmscript.playSe ("ng");
		gmscript.setTextbox (null, DataBaseText.getText ("eventchigau", gmscript.systemData.language), "", "");
	}
}
