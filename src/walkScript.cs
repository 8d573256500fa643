using UnityEngine;

/// <summary>
/// The party's walkers "WalkChar0".."WalkChar3": the command they follow (ECMD.ESCAPE: they turn
/// to run).
/// </summary>
public class walkScript : MonoBehaviour {

	public ECMD cmd;

	public void turnWalk (ECMD cmd) {
		this.cmd = cmd;
	}
}
