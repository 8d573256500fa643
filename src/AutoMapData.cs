/*◇-----オートマップ 1フロア-----◇*/
public class AutoMapData {
	public int dungeon;
	public int floor;
	/// <summary>
	/// Cell (r, c) is maprecord[r*20+c], so row 2, col 5 is 45.
	/// </summary>
	public MapRecord[] maprecord;	//400 cells, row*20+col
}
