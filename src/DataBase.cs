/*
 * Static lookups over the item, job, dungeon, skill and enemy tables, each deserialized by LitJson
 * from its Resources TextAsset. Lookups scan the table linearly and return null for an unknown id.
 * Items and enemies come back as copies, but a skill is the shared record.
 */
using UnityEngine;
using LitJson;

/*◇-----データベース-----◇*/
// The game's tables, read from the JSON TextAssets in Resources when first used.
public static class DataBase {
	public static ItemData[] itemData = load<ItemData[]>("DataItem");
	public static JobData[] jobData = load<JobData[]>("DataJob");
	public static DungeonData[] dungeonData = load<DungeonData[]>("DataDungeon");
	private static SkillData[] skillData = load<SkillData[]>("DataSkill");
	private static CharData[] enemyData = load<CharData[]>("DataEnemy");

	private static T load<T>(string name){
		return JsonMapper.ToObject<T>((Resources.Load(name) as TextAsset).text);
	}

	//a copy: callers change it
	public static ItemData getItemDataId(string id){
		foreach(ItemData item in itemData) if(item.id == id) return item.getClone();
		return null;
	}
	public static CharData getEnemyData(string id){
		// A JSON round trip copies deeply, so each enemy's arrays, such as status, are its own.
		foreach(CharData enemy in enemyData) if(enemy.id == id) return JsonMapper.ToObject<CharData>(JsonMapper.ToJson(enemy));
		return null;
	}
	public static SkillData getSkillDataId(string id){
		foreach(SkillData skill in skillData) if(skill.id == id) return skill;
		return null;
	}

	//名前 by language
	public static string[] getDungeonName(int[] placeData){
		return dungeonData[placeData[0]].name;
	}
	public static string[] getDungeonFloorName(int[] placeData){
		return dungeonData[placeData[0]].floorData[placeData[1]].name;
	}
}
