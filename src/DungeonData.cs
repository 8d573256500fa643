/*◇-----ダンジョンデータ-----◇*/
public class DungeonData {
	/// <summary>
	/// Indexed by SystemData.language.
	/// </summary>
	public string[] name;
	/// <summary>
	/// Indexed by placeData[1].
	/// </summary>
	public FloorData[] floorData;
}
