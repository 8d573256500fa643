/*
 * Review prompt with two buttons. Agreeing opens the store page for the running OS and grants item
 * "8000", while declining only records the choice. Both paths save player and system data, open
 * the town menu and destroy this prompt.
 */
using UnityEngine;
using System;

public class MenuReview : MonoBehaviour
{
	gmScript gmscript;

	void Start()
	{
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();
	}

	void Update () 
	{
	
	}

	public void button_okreview()
	{
		gmscript.playSe ("get");
		// The OS string is matched by substring. On other systems no page opens, but the reward
		// and saves still happen.
		if (SystemInfo.operatingSystem.Contains ("Android")) 
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
		}
		if (SystemInfo.operatingSystem.Contains ("iPhone") || SystemInfo.operatingSystem.Contains ("iPad")) 
		{
			Application.OpenURL ("https://itunes.apple.com/jp/app/danjonrpg-zhi-rentachino-mao/idYOUR_IOS_APP_ID?mt=8");
		}
		// 1 marks an accepted review, and button_noreview stores 2.
		gmscript.systemData.review = 1;
		gmscript.playerData.addItemData (DataBase.getItemDataId ("8000"));
		gmscript.sortItemData (gmscript.playerData.itemData);
		gmscript.SavePlayerdata ();
		gmscript.SaveSystemdata ();
		Instantiate (gmscript.menuTown);
		Destroy (gameObject);
	}

	public void button_noreview()
	{
		gmscript.playSe ("touch");
		gmscript.systemData.review = 2;
		gmscript.SavePlayerdata ();
		gmscript.SaveSystemdata ();
		Instantiate (gmscript.menuTown);
		Destroy (gameObject);
	}
}
