/*◇-----宝箱データ-----◇*/
public class ChestData {
	public int trap;			//0 none, n = skill "8000"+(n-1)
	public int traplv;
	public string[] itemid;		//"0000" = empty
	public ItemData[] itemdata;
	/// <summary>
	/// The first two entries are the placeData that DataBase.getDungeonName reads.
	/// </summary>
	public int[] place;			//dungeon, floor, row, col
}
