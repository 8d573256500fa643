/*
 * Fills an enemy information panel during battle and closes it on cancel. startResearch copies a
 * CharData's portrait, name, stats, resistances and six skill slots into named child objects. The
 * cancel button calls btlscript.startAction and destroys the panel's parent.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class MenuReasearch : MonoBehaviour
{
    telretia2DScript telretia;
    gmScript gmscript;
    btlScript btlscript;

    Texture2D image;

    void Start()
    {
        telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
        gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
        // Needs an object named "Battle(Clone)" to exist, so the panel works only while a battle
        // object is present.
        btlscript = GameObject.Find("Battle(Clone)").GetComponent<btlScript>();
    }

    void Update()
    {
        if(telretia.getTouchDown(gameObject) && gmscript.isCommand)
        {
			if (gameObject.name == "button_cancel") 
			{
				Debug.Log (gameObject.name);
				btlscript.startAction ();
				Destroy (gameObject.transform.parent.gameObject);
			}
        }
    }

    /// <summary>
    /// Fetches the references again because it can be called right after Instantiate, before Unity
    /// has run Start on this object.
    /// </summary>
    public void startResearch(CharData chardata)
    {
        telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
        gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
        btlscript = GameObject.Find("Battle(Clone)").GetComponent<btlScript>();

        string imagename = chardata.img;
        // Only the last three characters of img select the texture: an img ending in "012" loads
        // Images/Enemy/enemy012. img must be at least 3 characters long.
        imagename = imagename.Substring(imagename.Length - 3, 3);
        image = Resources.Load("Images/Enemy/enemy" + imagename) as Texture2D;

        transform.Find("charchip").GetComponent<GUITexture>().texture = image;
        transform.Find("name").GetComponent<GUIText>().text = chardata.name[gmscript.systemData.language];
        transform.Find("hp").GetComponent<GUIText>().text = string.Empty + chardata.getHp() + "/" + chardata.getMaxHp();
        transform.Find("str").GetComponent<GUIText>().text = string.Empty + chardata.getStr();
        transform.Find("vit").GetComponent<GUIText>().text = string.Empty + chardata.getVit();
        transform.Find("itl").GetComponent<GUIText>().text = string.Empty + chardata.getItl();
        transform.Find("dex").GetComponent<GUIText>().text = string.Empty + chardata.getDex();
        transform.Find("spr").GetComponent<GUIText>().text = string.Empty + chardata.getSpr();
        transform.Find("at").GetComponent<GUIText>().text = string.Empty + chardata.getAt();
        transform.Find("df").GetComponent<GUIText>().text = string.Empty + chardata.getDf();
        // Element resistances read getResist1 at indices 1 to 4, and status resistances read
        // getResist2 at indices 0 to 4.
        transform.Find("fire").GetComponent<GUIText>().text = string.Empty + chardata.getResist1(1);
        transform.Find("ice").GetComponent<GUIText>().text = string.Empty + chardata.getResist1(2);
        transform.Find("energy").GetComponent<GUIText>().text = string.Empty + chardata.getResist1(3);
        transform.Find("poison").GetComponent<GUIText>().text = string.Empty + chardata.getResist1(4);
        transform.Find("wing").GetComponent<GUIText>().text = string.Empty + chardata.getResist2(0);
        transform.Find("sleep").GetComponent<GUIText>().text = string.Empty + chardata.getResist2(1);
        transform.Find("mahi").GetComponent<GUIText>().text = string.Empty + chardata.getResist2(2);
        transform.Find("confuse").GetComponent<GUIText>().text = string.Empty + chardata.getResist2(3);
        transform.Find("vision").GetComponent<GUIText>().text = string.Empty + chardata.getResist2(4);

        // There are exactly six skill slots, the children skillinfo0 to skillinfo5. Each setskill
        // entry is looked up in DataBase, and its icon number indexes gmscript.iconskill.
        GameObject[] skillbox = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            skillbox[i] = transform.Find("skillinfo" + i).gameObject;
            SkillData skilldata = DataBase.getSkillDataId(chardata.setskill[i]);
            skillbox[i].transform.Find("icon").gameObject.GetComponent<GUITexture>().texture = gmscript.iconskill[skilldata.icon];
            skillbox[i].transform.Find("name").gameObject.GetComponent<GUIText>().text = skilldata.name[gmscript.systemData.language];
        }
    }
}
