/*◇-----フロアデータ-----◇*/
public class FloorData {
	/// <summary>
	/// One string per language, returned by DataBase.getDungeonFloorName.
	/// </summary>
	public string[] name;
	public int[] start;			//row, col
	public int encount;			//% a step
	public string[] enemy;		//enemy ids
	public FloorEvent[] events;
}
