using UnityEngine;

/// <summary>
/// The party's walkers "WalkChar0".."WalkChar3".
/// </summary>
public class walkScript : MonoBehaviour {

	public void turnWalk (ECMD cmd) {
	}
}
