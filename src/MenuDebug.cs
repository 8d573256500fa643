using UnityEngine;

/// <summary>
/// Debug screen, opened by the code keypad; each button carries this script and turns one of
/// gmScript's debug flags on or off (free purchases, the whole catalogue in the shop, every chest
/// on the map), saying its new state in the root's text box. The flags are not saved.
/// </summary>
public class MenuDebug : MonoBehaviour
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
        if (gameObject.name == "MenuDebug(Clone)")
        {
            textbox = Instantiate(gmscript.winText);
            textbox.transform.parent = gameObject.transform;
        }
    }

    void Update()
    {
        if (telretia.getTouchDown(gameObject) && gmscript.isCommand)
        {
            gmscript.playSe("touch");
            bool on = false;
            if (gameObject.name == "button_free") on = gmscript.isfree = !gmscript.isfree;
            if (gameObject.name == "button_allsell") on = gmscript.isallsell = !gmscript.isallsell;
            if (gameObject.name == "button_mapchest") on = gmscript.ismapchest = !gmscript.ismapchest;
            // The button's name after "button_" names its flag: isfree, isallsell, ismapchest.
            string text = "is" + gameObject.name.Substring(7) + ": " + (on ? "ON" : "OFF");
            gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuDebug>().textbox, text, string.Empty, string.Empty);
        }
    }
}
