using UnityEngine;

/// <summary>
/// On the event-item list ("Uei"): uses an event item on the event cell.
/// </summary>
public class eventScript : MonoBehaviour {

	public void useEventItem (ItemData itemdata) {
	}
}
