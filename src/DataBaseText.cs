/*
 * Loads the key-to-translations table once. An unknown key makes the Dictionary indexer throw, and
 * language indexes the key's array.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/*◇-----テキストデータベース-----◇*/
// Resources/DataText: {"key":["日本語","English"]}, picked by systemData.language.
public static class DataBaseText {
	private static Dictionary<string, string[]> textData = JsonMapper.ToObject<Dictionary<string, string[]>>((Resources.Load("DataText") as TextAsset).text);

	public static string getText(string key, int language){
		return textData[key][language];
	}
}
