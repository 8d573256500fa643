/*◇-----イベントマス-----◇*/
public class FloorEvent {
	/// <summary>
	/// Same row, col order as FloorData.start.
	/// </summary>
	public int[] place;		//row, col
	public string itemid;	//event item that opens it
	public int flag;		//eventflg index set
}
