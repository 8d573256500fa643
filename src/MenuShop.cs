/*
 * Shop menu whose buttons share this component and branch on their object name. Start shows
 * tutorial hints at steps 3 and 4. Each button appends a three-letter code to gmscript.windowMode,
 * resets paging, opens the shared list menu and destroys the shop menu.
 */
using UnityEngine;

public class MenuShop : MonoBehaviour
{
    telretia2DScript telretia;
    gmScript gmscript;
    GameObject textbox;

    void Awake()
    {
        GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
    }

    void Start()
    {
        telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
        gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
        textbox = Instantiate(gmscript.winText);
        textbox.transform.parent = gameObject.transform;
		// Category "0" (the catalogue's item kind, weapons) is what the buy list shows.
		gmscript.category = "0";
        Destroy(gmscript.arrow);

        // Step 3 and step 4 each show their own hint. At any other step no message is set.
        if(gmscript.playerData.tutorial == 3)
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("letsequipablechar1", gmscript.systemData.language),
                DataBaseText.getText("letsequipablechar2", gmscript.systemData.language), DataBaseText.getText("letsequipablechar3", gmscript.systemData.language));
        }
        else if(gmscript.playerData.tutorial == 4)
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("letsequip1", gmscript.systemData.language),
                DataBaseText.getText("letsequip2", gmscript.systemData.language), string.Empty);
        }
    }

    void Update()
    {
        // Unlike the other menus here, touches are handled without checking gmscript.isCommand.
        if (telretia.getTouchDown(gameObject)) 
		{
			if(gameObject.name == "button_buy")
			{
				gmscript.playSe("touch");
				// Buy keeps the category "0" set in Start and resets both page and pagemax.
				gmscript.windowMode += "Bim";
				gmscript.pagemax = 0;
				gmscript.page = 0;
				Instantiate(gmscript.menuList);
				Destroy(gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "button_sell")
			{
				gmscript.playSe("touch");
				gmscript.windowMode += "Sim";
				// Sell clears the category that Start set.
				gmscript.category = string.Empty;
				gmscript.pagemax = 0;
				gmscript.page = 0;
				Instantiate(gmscript.menuList);
				Destroy(gameObject.transform.parent.gameObject);
			}
			// Judge, modify and changing room reset only page, so pagemax and category keep their
			// values.
			if(gameObject.name == "button_judge")
			{
				gmscript.playSe("touch");
				gmscript.windowMode += "Jim";
				gmscript.page = 0;
				Instantiate(gmscript.menuList);
				Destroy(gameObject.transform.parent.gameObject);
			}
			if(gameObject.name == "button_modify")
			{
				gmscript.playSe("touch");
				gmscript.windowMode += "Smi";
				gmscript.page = 0;
				Instantiate(gmscript.menuList);
				Destroy(gameObject.transform.parent.gameObject);
			}
            if (gameObject.name == "button_changingroom")
            {
                gmscript.playSe("touch");
                gmscript.windowMode += "Sei";
                gmscript.page = 0;
                Instantiate(gmscript.menuList);
                Destroy(gameObject.transform.parent.gameObject);
            }
		}
    }
}
