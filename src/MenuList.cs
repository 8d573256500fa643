/*
 * Drives a paged, touch-driven list screen whose content, row layout and touch actions all depend
 * on the code that gmscript.getWinstr() returns. On the root instance, Start sets the starting
 * info panel and calls UpdataDataBase. That method builds up to five rows from one of three
 * prefabs, fills chardata, itemdata or skilldata, sets gmscript.pagemax, and then calls UpdataPage
 * to bind the current page's entries into the rows. Every instance runs Update. A row or button
 * turns a touch into a handler for the current code, which changes playerData or the gmscript
 * selection fields and then either rebuilds the list through menuscript or opens the next menu and
 * destroys this one. Page, pagemax, infocategory, windowMode and the selections live in gmscript,
 * so all instances see the same values and a page is only meaningful against the data built for
 * it.
 */
using UnityEngine;

/// <summary>
/// One script serves three roles. The root menu is named "MenuList(Clone)". Each row is made from a
/// row prefab and named "list0".."list4". The arrow and option buttons are separate objects. Update
/// reacts to touches on whichever object carries this script, and state changes go through
/// menuscript, the root's instance.
/// </summary>
public class MenuList : MonoBehaviour
{
    /// <summary>
    /// Touch and scale helper taken from the Main Camera. Update polls it for a touch on this
    /// object, and row layout multiplies every pixel shift by its getScale().
    /// </summary>
    private telretia2DScript telretia;//コントローラー
    /// <summary>
    /// Holds the state every instance shares: window mode, page, pagemax, infocategory, selected
    /// ids, playerData and the sound and text helpers the handlers call.
    /// </summary>
    private gmScript gmscript;//ゲームマネージャー
    /// <summary>
    /// The MenuList on the transform root. For a row this is the menu it was parented to, so calls
    /// made through it rebuild or repage the root's rows and data arrays rather than the row's own
    /// empty ones.
    /// </summary>
    private MenuList menuscript;//自スクリプト
    /// <summary>
    /// Message window created in Start under this object. Row handlers write into the root's window
    /// by reading parent.GetComponent&lt;MenuList&gt;().textbox.
    /// </summary>
    private GameObject textbox;

    /// <summary>
    /// Row prefabs for character, item and skill screens. UpdataDataBase picks one by window code
    /// and prunes or hides its children per screen.
    /// </summary>
    public GameObject listcharPrefab;
    public GameObject listitemPrefab;
    public GameObject listskillPrefab;

    private int listno;
    /// <summary>
    /// Number of entries bound to rows, and the bound UpdataPage uses to decide which rows are
    /// visible. Each builder also uses it as a running index, so it ends equal to the number of
    /// entries copied.
    /// </summary>
    private int listnum;
    /// <summary>
    /// Rows per page. It is used both as the count of rows created and as the divisor and
    /// multiplier in every page calculation.
    /// </summary>
    private int maxlist;

    /// <summary>
    /// Paging arrows. Start overwrites the inspector values with objects found by name, and
    /// UpdataPage hides both when pagemax is below 1.
    /// </summary>
    public GameObject buttonright;
    public GameObject buttonleft;

    /// <summary>
    /// Row objects for the current page. UpdataDataBase creates only the first maxlist entries, and
    /// UpdataPage touches only those.
    /// </summary>
    private GameObject[] list=new GameObject[6];

    /// <summary>
    /// Entries for the current screen. UpdataDataBase rebuilds the array that matches the screen's
    /// kind, and UpdataPage reads only that one.
    /// </summary>
    private CharData[] chardata;
    private ItemData[] itemdata;
    private SkillData[] skilldata;

    public string category;
    /// <summary>
    /// Set on each row by UpdataPage. It holds a character id, skill id, catalogue item id or bag
    /// value, depending on the screen, and the handlers in Update use it to look up the touched
    /// entry.
    /// </summary>
    public string id;

    /// <summary>
    /// Entry index of the row, page offset included. Only the Cim handler reads it, as an index
    /// into gmscript.charangechest.itemdata.
    /// </summary>
    public int eleno;

    /// <summary>
    /// Flag kept on the root. The Sta handler sets it after a character is picked, and while it is
    /// true, touches on rows are ignored so that the position buttons decide.
    /// </summary>
    private bool posmode=false;
    /// <summary>
    /// The object named position. Start hides it and the Sta handler shows it.
    /// </summary>
    private GameObject posbutton;

    /// <summary>
    /// Awake runs as soon as the object is instantiated, so each row that UpdataDataBase creates is
    /// passed to setScaling before that method parents it and shifts its insets down.
    /// </summary>
    private void Awake()
    {
        GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(this.gameObject);
    }

    // Use this for initialization
    private void Start()
    {
        // Every instance runs this set-up, whether it is the root, a row or a button. It looks up
        // the shared scripts and the arrow buttons, removes any loading object, and gives itself a
        // message window. Only the root then goes on to choose the panel and build the list.
        telretia = GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
        gmscript = GameObject.Find("GameManager").GetComponent<gmScript>();
        // By the time Start runs, a row has already been parented by UpdataDataBase, so root
        // resolves to the menu. For the menu itself it is this same component.
        menuscript = transform.root.gameObject.GetComponent<MenuList>();
        // GameObject.Find sees only active objects, so both arrows must be active whenever an
        // instance starts for these fields to be filled.
        buttonright = GameObject.Find("button_right");
        buttonleft = GameObject.Find("button_left");

        // The loading object is matched by its clone name and destroyed only if it is present.
        if (GameObject.Find("loading(Clone)") != null)
        {
            Destroy(GameObject.Find("loading(Clone)"));
        }

        // Each instance gets its own window. Rows also receive the screen's prompt, because the
        // text chosen below depends only on the window code.
        textbox = Instantiate(gmscript.winText);
        textbox.transform.parent = this.gameObject.transform;

        // Prompt for the current screen. Ssc uses a single key, and the other codes each use three
        // keys looked up in the player's language. A code not tested here leaves the window
        // without a prompt.
        if (gmscript.getWinstr() == "Ssc")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("daregaskill", gmscript.systemData.language), string.Empty, string.Empty);
        }

        if (gmscript.getWinstr() == "Rmc")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("rmctext0", gmscript.systemData.language), DataBaseText.getText("rmctext1", gmscript.systemData.language), DataBaseText.getText("rmctext2", gmscript.systemData.language));
        }

        // Sic, Stc and Sei share one prompt.
        if (gmscript.getWinstr() == "Sic" || gmscript.getWinstr() == "Stc" || gmscript.getWinstr() == "Sei")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("sictext0", gmscript.systemData.language), DataBaseText.getText("sictext1", gmscript.systemData.language), DataBaseText.getText("sictext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Suc")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("suctext0", gmscript.systemData.language), DataBaseText.getText("suctext1", gmscript.systemData.language), DataBaseText.getText("suctext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Sta")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("statext0", gmscript.systemData.language), DataBaseText.getText("statext1", gmscript.systemData.language), DataBaseText.getText("statext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Sjc")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("sjctext0", gmscript.systemData.language), DataBaseText.getText("sjctext1", gmscript.systemData.language), DataBaseText.getText("sjctext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Usk")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("usktext0", gmscript.systemData.language), DataBaseText.getText("usktext1", gmscript.systemData.language), DataBaseText.getText("usktext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Bim")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("bimtext0", gmscript.systemData.language), DataBaseText.getText("bimtext1", gmscript.systemData.language), DataBaseText.getText("bimtext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Sim")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("simtext0", gmscript.systemData.language), DataBaseText.getText("simtext1", gmscript.systemData.language), DataBaseText.getText("simtext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Uim")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("uimtext0", gmscript.systemData.language), DataBaseText.getText("uimtext1", gmscript.systemData.language), DataBaseText.getText("uimtext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Kii")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("kiitext0", gmscript.systemData.language), DataBaseText.getText("kiitext1", gmscript.systemData.language), DataBaseText.getText("kiitext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Koi")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("koitext0", gmscript.systemData.language), DataBaseText.getText("koitext1", gmscript.systemData.language), DataBaseText.getText("koitext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Jim")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("jimtext0", gmscript.systemData.language), DataBaseText.getText("jimtext1", gmscript.systemData.language), DataBaseText.getText("jimtext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Smi")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("smitext0", gmscript.systemData.language), DataBaseText.getText("smitext1", gmscript.systemData.language), DataBaseText.getText("smitext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Smo")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("smotext0", gmscript.systemData.language), DataBaseText.getText("smotext1", gmscript.systemData.language), DataBaseText.getText("smotext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Sro")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("srotext0", gmscript.systemData.language), DataBaseText.getText("srotext1", gmscript.systemData.language), DataBaseText.getText("srotext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Seo")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("seotext0", gmscript.systemData.language), DataBaseText.getText("seotext1", gmscript.systemData.language), DataBaseText.getText("seotext2", gmscript.systemData.language));
        }

        if (gmscript.getWinstr() == "Uei")
        {
            gmscript.setTextbox(textbox, DataBaseText.getText("ueitext0", gmscript.systemData.language), DataBaseText.getText("ueitext1", gmscript.systemData.language), DataBaseText.getText("ueitext2", gmscript.systemData.language));
        }



        GameObject textbox2 = Instantiate(gmscript.winText);
        textbox2.transform.parent = this.gameObject.transform;

        // This must be set before UpdataDataBase, which creates maxlist rows and divides by
        // maxlist to get pagemax.
        maxlist = 5;

        // Rows and buttons share this script but stop here, and only the root menu, matched by
        // clone name, builds the list.
        if (this.name == "MenuList(Clone)")
        {

            posmode=false;
            // Found while it is still active, because GameObject.Find would miss it once hidden.
            // The Sta handler shows it again.
            posbutton=GameObject.Find("position");
            posbutton.SetActive(false);

            // Starting panel for item rows: price (1) on these buying, selling and modifying
            // screens, stats (3) on Eim, and text (2) everywhere else. UpdataDataBase reads it to
            // choose which children of each row stay active.
            if (gmscript.getWinstr() == "Bim" || gmscript.getWinstr() == "Sim" || gmscript.getWinstr() == "Smo" || gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Sro"|| gmscript.getWinstr() == "Seo")
            {
                gmscript.infocategory = 1;
            }
            else if (gmscript.getWinstr() == "Eim")
            {
                gmscript.infocategory = 3;
            }
            else
            {
                gmscript.infocategory = 2;
            }

            // Jim and Wim list only bag items whose jg is 0. They are counted first so the array
            // can be sized, then copied in bag order. UpdataDataBase has no data branch for these
            // codes, so this array and pagemax persist across its rebuilds.
            if (gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Wim")
            {
                listnum = 0;
                for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
                {
                    if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].jg == 0)
                    {
                        listnum++;
                    }
                }

                // This array gets one slot more than the matching items, and the last slot stays
                // null. Rows are shown only up to listnum, so the null entry is never read, and
                // pagemax is computed from listnum, which leaves it out.
                itemdata = new ItemData[listnum + 1];
                listnum = 0;
                for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
                {
                    if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].jg == 0)
                    {
                        itemdata[listnum] = gmscript.playerData.itemData[i];
                        listnum++;
                    }
                }

                // Example: 11 matching items give floor(10 / 5) = 2, which means pages 0 to 2.
                // Zero items give floor(-1 / 5) = -1, which UpdataPage treats as a single page and
                // hides the arrows.
                gmscript.pagemax = Mathf.FloorToInt((float)(listnum - 1) / maxlist);
            }

            // Start does not reset gmscript.page, so a page left over from the previous screen is
            // clamped to pagemax at the end of the rebuild.
            UpdataDataBase();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Each instance polls for a touch on its own object, and its name picks the action: arrows
        // page, button_infochange cycles the panel, front and back place a character, and rows
        // named with "list" run the handler for the window code. Nothing happens unless
        // gmscript.isCommand is set.
        if (telretia.getTouchDown(this.gameObject) && gmscript.isCommand)
        {

            if (name == "button_right")
            {

                gmscript.playSe("touch");

                // Paging wraps forward: with pagemax 2, page 2 becomes 0. The page lives in
                // gmscript, so the root's UpdataPage, reached through menuscript, reads the new
                // value.
                gmscript.page++;

                if (gmscript.pagemax < gmscript.page)
                {
                    gmscript.page = 0;
                }

                menuscript.UpdataPage();

            }

            if (name == "button_left")
            {

                gmscript.playSe("touch");

                // Paging wraps backward: page 0 becomes pagemax. With pagemax 2, the sequence is
                // 0, 2, 1, 0.
                gmscript.page--;

                if (0 > gmscript.page)
                {
                    gmscript.page = gmscript.pagemax;
                }

                menuscript.UpdataPage();

            }

            if (name == "button_infochange")
            {
                gmscript.playSe("touch");

                // Cycles 1, 2, 3, 4 and then back to 1 on the screens that show prices, or back to
                // 2 on the others, so the price panel is skipped where there is no price. The rows
                // are rebuilt because the active children are chosen only when rows are created.
                gmscript.infocategory++;

                if (gmscript.infocategory > 4)
                {
                    if (gmscript.getWinstr() == "Bim" || gmscript.getWinstr() == "Sim" || gmscript.getWinstr() == "Smo" || gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Sro"|| gmscript.getWinstr() == "Seo")
                    {
                        gmscript.infocategory = 1;
                    }
                    else
                    {
                        gmscript.infocategory = 2;
                    }
                }

                menuscript.UpdataDataBase();

            }

            // Puts the selected character into team slot selectid and names its object "TeamChar"
            // plus the slot digit, a name the Usk handler later parses. It sets the position from
            // the button touched, steps the window mode back and opens the team menu. selectid
            // must parse to an index into teamData.
            if (name == "button_front" || name == "button_back")
            {
                gmscript.playSe("touch");

                gmscript.playerData.teamData[int.Parse(gmscript.selectid)] = gmscript.playerData.getCharDataId(gmscript.selectcharid);
                gmscript.playerData.teamData[int.Parse(gmscript.selectid)].obj = "TeamChar" + gmscript.selectid;

                if (name == "button_front")
                {
                    gmscript.playerData.teamData[int.Parse(gmscript.selectid)].pos = POS.FRONT;
                }

                if (name == "button_back")
                {
                    gmscript.playerData.teamData[int.Parse(gmscript.selectid)].pos = POS.BEHIND;
                }

                // The tutorial advances only from step 2, so later placements leave it unchanged.
                if (gmscript.playerData.tutorial == 2)
                {
                    gmscript.playerData.tutorial = 3;
                }

                gmscript.backWinstr();
                Instantiate(gmscript.menuTeam);
                // Destroys the whole menu, root included, after the team menu has been created.
                Destroy(transform.root.gameObject);
            }

            // Row touches are handled only while the root is not waiting for a position choice.
            // posmode is read through menuscript because it is stored on the root.
            if (this.name.IndexOf("list") != -1 && !menuscript.posmode)
            {

                // Opens the character menu for the touched character. It appends Ich to
                // windowMode, stores the id and category, and destroys the row's parent menu. The
                // return stops the later checks from running on a menu that is being destroyed.
                if (gmscript.getWinstr() == "Sic" || gmscript.getWinstr() == "Stc" || gmscript.getWinstr() == "Sei")
                {
                    gmscript.playSe("touch");

                    gmscript.windowMode = gmscript.windowMode + "Ich";
                    gmscript.selectcharid = string.Empty + id;
                    gmscript.category = "person";

                    Instantiate(gmscript.menuChar);
                    Destroy(gameObject.transform.parent.gameObject);
                    return;
                }

                // Job change is refused when any status from 1 to 25 is non-zero, or when getJobLv
                // is below 20. Otherwise the character's job and sex are stored for the job menu.
                // A refusal shows its message in the root's window and leaves the list open.
                if (gmscript.getWinstr() == "Sjc")
                {
                    CharData charData = gmscript.playerData.getCharDataId(id);
                    gmscript.charjob = charData.job;

                    bool isError1 = false;
                    // The test covers indices 1 through 25, so status 0 never blocks.
                    for (int i = 1; i < 26; i++)
                    {
                        if (charData.getStatus(i) != 0)
                        {
                            isError1 = true;
                        }
                    }

                    if (isError1)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("tenshokudekinai1", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else if (charData.getJobLv() < 20)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("tenshokudekinai2", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("touch");

                        gmscript.charsex = charData.sex;
                        gmscript.windowMode = gmscript.windowMode + "Scb";
                        gmscript.selectcharid = string.Empty + id;
                        gmscript.category = "person";

                        Instantiate(gmscript.menuJob);
                        Destroy(gameObject.transform.parent.gameObject);
                    }
                    return;
                }

                // First step in placing a reserve character. The handler stores the id and
                // switches the root into position mode, which shows the position button and blocks
                // further row touches until the front or back button replaces the menu.
                if (gmscript.getWinstr() == "Sta")
                {
                    gmscript.playSe("touch");
                    gmscript.selectcharid = id;

                    menuscript.posmode=true;
                    menuscript.posbutton.SetActive(true);
                    return;
                }

                // Skill use is refused if status 1, 6, 7, 8 or 9 is non-zero. Otherwise the list
                // is reopened as Usk, showing the chosen character's skills.
                if (gmscript.getWinstr() == "Ssc")
                {
                    CharData charData = gmscript.playerData.getCharDataId(id);

                  if (charData.getStatus(1)!=0 || charData.getStatus(6) != 0 || charData.getStatus(7) != 0 || charData.getStatus(8) != 0 || charData.getStatus(9) != 0) {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("skilltsukaenai", gmscript.systemData.language), string.Empty, string.Empty);
                    }else{
                        gmscript.playSe("touch");

                        gmscript.selectcharid = id;
                        gmscript.windowMode += "Usk";
                        Instantiate(gmscript.menuList);
                        Destroy(gameObject.transform.parent.gameObject);
                    }
                    return;
                }

                // The cure price is read back from the row's price text, which UpdataPage filled
                // in. A price of 0 means there is nothing to cure, and a shortfall of money
                // refuses the cure. Otherwise statuses 1 to 25 are cleared, hp is raised to 1 if
                // it was 0, the price is paid and the list is rebuilt.
                if (gmscript.getWinstr() == "Scc")
                {
                    gmscript.playSe("touch");

                    // int.Parse of the displayed text, so the price column must hold only digits
                    // when the row is touched.
                    int price = int.Parse(transform.Find("price").GetComponent<GUIText>().text);

                    if (price == 0)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("chiryouiranai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else if (gmscript.playerData.getMoney() < price)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("okanegatarinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("money");

                        CharData charData = gmscript.playerData.getCharDataId(id);
                        for (int i = 1; i < 26; i++)
                        {
                            charData.status[i] = 0;
                        }

                        if (charData.getHp() == 0)
                        {
                            charData.setHp(1);
                        }

                        gmscript.playerData.changeMoney(-1 * price);

                        menuscript.UpdataDataBase();
                    }
                    return;
                }

                // A character with a non-zero status 1 cannot be chosen. If the chest's trap is 0,
                // the chest-item list opens directly. Any other trap value records the character
                // as removeman, steps the window mode back and hands control to the chest menu's
                // removeTrap.
                if (gmscript.getWinstr() == "Rmc")
                {
                    bool isError1 = false;

                    if (gmscript.playerData.getCharDataId(id).getStatus(1) != 0)
                    {
                        isError1 = true;
                    }

                    if (isError1)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("akerarenai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("touch");

                        // Raises the tutorial to at least step 14 and leaves a higher step as it
                        // is.
                        if (gmscript.playerData.tutorial < 14)
                        {
                            gmscript.playerData.tutorial = 14;
                        }

                        if (gmscript.charangechest.trap == 0)
                        {
                            gmscript.playSe("open");

                            // windowMode is replaced outright here instead of appended to, and
                            // page and pagemax are reset so the new list opens on its first page.
                            gmscript.windowMode = "DgnCim";
                            gmscript.pagemax = 0;
                            gmscript.page = 0;
                            Instantiate(gmscript.menuList);
                            Destroy(gameObject.transform.parent.gameObject);
                        }
                        else
                        {
                            gmscript.removeman = gmscript.playerData.getCharDataId(id);

                            gmscript.backWinstr();
                            GameObject menuChest = Instantiate(gmscript.menuChest);
                            menuChest.GetComponent<MenuChest>().removeTrap();
                            Destroy(gameObject.transform.parent.gameObject);
                        }

                    }
                    return;
                }

                // Stores the touched item and opens the item menu with Iib appended. On Bim the
                // row id is the catalogue item id, as set in UpdataPage.
                if (gmscript.getWinstr() == "Bim")
                {
                    gmscript.playSe("touch");

                    gmscript.selectitemid = id;
                    gmscript.windowMode += "Iib";
                    Instantiate(gmscript.menuItem);
                    Destroy(gameObject.transform.parent.gameObject);
                    return;
                }

                // Same as Bim, but on Sim the row id is the bag value of the player's item, and
                // Iis is appended.
                if (gmscript.getWinstr() == "Sim")
                {
                    gmscript.playSe("touch");

                    gmscript.selectitemid = id;
                    gmscript.windowMode += "Iis";
                    Instantiate(gmscript.menuItem);
                    Destroy(gameObject.transform.parent.gameObject);
                    return;
                }

                // An item whose jg is 0 cannot be chosen for modifying. Any other item opens in
                // the item menu with Iic appended. selectitemid is set before the check in both
                // cases.
                if (gmscript.getWinstr() == "Smi")
                {
                    gmscript.playSe("touch");
                    gmscript.selectitemid = id;

                    if (gmscript.playerData.getItemDataId(id).jg == 0)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("mikanteikaizoumuri", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.windowMode = gmscript.windowMode + "Iic";
                        Instantiate(gmscript.menuItem);
                        // Destroys the root by its clone name, which for a row is the same object
                        // as its parent.
                        Destroy(GameObject.Find("MenuList(Clone)"));
                    }
                    return;
                }

                // Merges the touched item into the selected one. The cost is the selected item's
                // getModifyCost for the touched item, or 0 when isfree is set. It is refused if
                // money is short, or if the touched item's atri is not -1 while the selected
                // item's atri is not 0.
                if (gmscript.getWinstr() == "Smo")
                {
                    ItemData aItem = gmscript.playerData.getItemDataId(id);
                    int price = gmscript.playerData.getItemDataId(gmscript.selectitemid).getModifyCost(gmscript.playerData.getItemDataId(id));

                    if (gmscript.isfree)
                    {
                        price = 0;
                    }

                    if (gmscript.playerData.getMoney() < price)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("okanegatarinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else if (aItem.atri != -1 && gmscript.playerData.getItemDataId(gmscript.selectitemid).atri != 0)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("zokuseihenkouhuka", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("modify");

                        gmscript.playerData.changeMoney(-1 * price);
                        // The touched item is cloned into modifyItem before delItemData removes it
                        // by its bag value, and the bag is sorted afterwards.
                        gmscript.playerData.getItemDataId(gmscript.selectitemid).modifyItem(gmscript.playerData.getItemDataId(id).getClone());
                        gmscript.playerData.delItemData(gmscript.playerData.getItemDataId(id).bag);
                        gmscript.sortItemData(gmscript.playerData.itemData);
                        // Steps the window mode back and resets paging before the item menu opens,
                        // so that screen starts on page 0.
                        gmscript.backWinstr();

                        gmscript.pagemax = 0;
                        gmscript.page = 0;
                        Instantiate(gmscript.menuItem);
                        Destroy(GameObject.Find("MenuList(Clone)"));
                    }
                    return;
                }

                // On Sro the row id is a catalogue id, so the price is computed against DataBase's
                // record. Once paid, removeItem takes that id off the selected item.
                if (gmscript.getWinstr() == "Sro")
                {
                    int price = gmscript.playerData.getItemDataId(gmscript.selectitemid).getRemoveCost(DataBase.getItemDataId(id));

                    if (gmscript.isfree)
                    {
                        price = 0;
                    }

                    if (gmscript.playerData.getMoney() < price)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("okanegatarinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("modify");

                        gmscript.playerData.changeMoney(-1 * price);
                        gmscript.playerData.getItemDataId(gmscript.selectitemid).removeItem(id);
                        gmscript.backWinstr();

                        gmscript.pagemax = 0;
                        gmscript.page = 0;
                        Instantiate(gmscript.menuItem);
                        Destroy(GameObject.Find("MenuList(Clone)"));
                    }
                    return;
                }

                if (gmscript.getWinstr() == "Seo")
                {
                    // aItem is the item being drained and bItem is the one receiving its
                    // modifications. aItem is refused while it is equipped (chara not "-1"), and
                    // that refusal returns before any price is worked out.
                    ItemData aItem = gmscript.playerData.getItemDataId(gmscript.selectitemid);
                    ItemData bItem = gmscript.playerData.getItemDataId(id);

                    if (aItem.chara != "-1")
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(null, DataBaseText.getText("soubitoridasanai", gmscript.systemData.language), string.Empty, string.Empty);
                        return;
                    }

                    // Extraction cost is taken from the selected item against the receiving one,
                    // and isfree zeroes it.
                    int price = gmscript.playerData.getItemDataId(gmscript.selectitemid).getExtractCost(bItem);

                    if (gmscript.isfree)
                    {
                        price = 0;
                    }

                    if (gmscript.playerData.getMoney() < price)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("okanegatarinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    // The receiving item needs a free slot for each of the source's gems.
                    else if (System.Array.FindAll(aItem.modify, g => g != null).Length > System.Array.FindAll(bItem.modify, g => g == null).Length)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("kaizouakinashi", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("modify");

                        gmscript.playerData.changeMoney(-1 * price);
                        // Each of the source's modifications goes into the receiving item's first
                        // free slot, beside the gems it has, and then the source is deleted.
                        for (int i = 0; i < aItem.modify.Length; i++)
                        {
                            if (aItem.modify[i] != null)
                            {
                                bItem.modify[System.Array.IndexOf(bItem.modify, null)] = aItem.modify[i];
                            }
                        }
                        gmscript.playerData.delItemData(gmscript.selectitemid);
                        gmscript.sortItemData(gmscript.playerData.itemData);
                        // Steps the window mode back twice, then reopens the list on page 0 after
                        // aItem has been deleted.
                        gmscript.backWinstr();
                        gmscript.backWinstr();

                        gmscript.pagemax = 0;
                        gmscript.page = 0;
                        Instantiate(gmscript.menuList);
                        Destroy(gameObject.transform.parent.gameObject);
                    }
                    return;
                }

                // Equips the touched item on the selected character, but refuses items whose jg is
                // 0. A row id that parses below 4 is equipped at once and the character menu
                // reopens. Any other id opens the item menu with Iie appended.
                if (gmscript.getWinstr() == "Eim")
                {
                    CharData charData = gmscript.playerData.getCharDataId(gmscript.selectcharid);
                    ItemData itemData = gmscript.playerData.getItemDataId(id);

                    if (itemData.jg == 0)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("mikanteisoubi", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("touch");

                        if (int.Parse(id) < 4)
                        {
                            gmscript.playSe("equip");

                            charData.setArm(gmscript.playerData.getItemDataId(id));
                            gmscript.backWinstr();
                            Instantiate(gmscript.menuChar);
                            Destroy(GameObject.Find("MenuList(Clone)"));
                        }
                        else
                        {
                            gmscript.selectitemid = id;
                            gmscript.windowMode = gmscript.windowMode + "Iie";
                            Instantiate(gmscript.menuItem);
                            Destroy(GameObject.Find("MenuList(Clone)"));
                        }
                    }
                    return;
                }

                // Moves an unequipped bag item into the first empty kinkoData slot. The clone goes
                // in, kinkoData is sorted, the bag entry is deleted by its bag value, and the bag
                // is sorted. With no empty slot nothing moves and the kinkoover message is shown.
                if (gmscript.getWinstr() == "Kii")
                {
                    ItemData itemData = gmscript.playerData.getItemDataId(id);

                    if (itemData.chara != "-1")
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("soubiirenai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        bool isMoved = false;
                        for (int i = 0; i < gmscript.playerData.kinkoData.Length; i++)
                        {
                            if (gmscript.playerData.kinkoData[i] == null)
                            {
                                gmscript.playerData.kinkoData[i] = itemData.getClone();
                                gmscript.sortItemData(gmscript.playerData.kinkoData);
                                gmscript.playerData.delItemData(itemData.bag);
                                gmscript.sortItemData(gmscript.playerData.itemData);
                                isMoved = true;
                                break;
                            }
                        }

                        if (!isMoved)
                        {
                            gmscript.playSe("ng");
                            gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("kinkoover", gmscript.systemData.language), string.Empty, string.Empty);
                        }
                        else
                        {
                            gmscript.playSe("dump");
                            menuscript.UpdataDataBase();
                        }
                    }
                    return;
                }

                // The reverse move. The kinkoData entry matching the row's bag value goes into the
                // first empty bag slot, then both arrays are re-sorted. A full bag leaves both
                // arrays unchanged and shows bagover.
                if (gmscript.getWinstr() == "Koi")
                {
                    ItemData itemData = gmscript.playerData.getKinkoDataId(id);

                    bool isMoved = false;
                    for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
                    {
                        if (gmscript.playerData.itemData[i] == null)
                        {
                            gmscript.playerData.itemData[i] = itemData.getClone();
                            gmscript.sortItemData(gmscript.playerData.itemData);
                            gmscript.playerData.delKinkoData(itemData.bag);
                            gmscript.sortItemData(gmscript.playerData.kinkoData);
                            isMoved = true;
                            break;
                        }
                    }

                    if (!isMoved)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("bagover", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        gmscript.playSe("dump");
                        menuscript.UpdataDataBase();
                    }
                    return;
                }

                // Takes the touched chest entry. An id starting with "58" adds the entry's price
                // to money, and anything else goes into the bag unless getItemNum has reached
                // getTeamItemRemitNum. Only a taken entry is cleared from the chest, and the
                // full-bag case returns before that.
                if (gmscript.getWinstr() == "Cim")
                {
                    // Substring(0, 2) needs chest item ids of at least two characters.
                    if (gmscript.charangechest.itemdata[eleno].id.Substring(0, 2) == "58")
                    {
                        gmscript.playSe("money");

                        gmscript.playerData.changeMoney(gmscript.charangechest.itemdata[eleno].price);
                    }
                    else
                    {
                        if (gmscript.playerData.getItemNum() >= gmscript.playerData.getTeamItemRemitNum())
                        {
                            gmscript.playSe("ng");
                            gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("bagover", gmscript.systemData.language), string.Empty, string.Empty);
                            return;
                        }
                        else
                        {
                            gmscript.playSe("touch");
                            gmscript.playerData.addItemData(gmscript.charangechest.itemdata[eleno]);
                            gmscript.sortItemData(gmscript.playerData.itemData);
                        }
                    }

                    // The chest is sorted after the slot is cleared, and the list is then rebuilt
                    // from it, so the rows follow the chest's new order.
                    gmscript.charangechest.itemdata[eleno] = null;
                    gmscript.sortItemData(gmscript.charangechest.itemdata);

                    menuscript.UpdataDataBase();
                    return;
                }

                // Sets an item's jg from 0 to 1 and refuses items already at 1. Jim charges price
                // / 10 in integer division, so price 95 costs 9. Wim instead takes skill 2100's sp
                // from judgman, after checking that judgman has enough.
                if (gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Wim")
                {
                    ItemData itemData = gmscript.playerData.getItemDataId(id);

                    if (itemData.jg == 1)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("kanteizumi", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        if (gmscript.getWinstr() == "Jim" && itemData.price / 10 > gmscript.playerData.getMoney())
                        {
                            gmscript.playSe("ng");
                            gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("okanegatarinai", gmscript.systemData.language), string.Empty, string.Empty);
                        }
                        else if (gmscript.getWinstr() == "Wim" && DataBase.getSkillDataId("2100").sp > gmscript.judgman.sp)
                        {
                            gmscript.playSe("ng");
                            gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("sptarinai", gmscript.systemData.language), string.Empty, string.Empty);
                        }
                        else
                        {
                            if (gmscript.getWinstr() == "Jim")
                            {
                                gmscript.playSe("money");

                                gmscript.playerData.changeMoney(-1 * (itemData.price / 10));
                            }

                            if (gmscript.getWinstr() == "Wim")
                            {
                                gmscript.playSe("judg");

                                gmscript.judgman.setSp(gmscript.judgman.sp - DataBase.getSkillDataId("2100").sp);
                            }

                            // The entry stays in the itemdata array built in Start, so the rebuilt
                            // row shows the jg 1 name, and on Jim it shows the kanteichokugo text
                            // where the price was.
                            itemData.jg = 1;

                            menuscript.UpdataDataBase();


                        }
                    }
                    return;
                }

                // Applies the pending item or skill to the touched party member as a one-element
                // target array. Both selectitemid and selectskillid are tested, so the one not in
                // use must be empty; the Uim and Usk handlers clear it. For an item, the user is
                // the selected character, or enemy record 9999 when selectcharid is "-1".
                if (gmscript.getWinstr() == "Suc")
                {
                    if (gmscript.selectitemid != string.Empty)
                    {
                        ItemData itemData = gmscript.playerData.getItemDataId(gmscript.selectitemid);
                        CharData charData = null;

                        if (gmscript.selectcharid == "-1")
                        {
                            charData = DataBase.getEnemyData("9999");
                        }
                        else
                        {
                            charData = gmscript.playerData.getCharDataId(gmscript.selectcharid);
                        }

                        CharData[] tgChara = { gmscript.playerData.getCharDataId(id) };

                        gmscript.useItem(itemData, charData, tgChara, gameObject.transform.parent.gameObject);
                    }

                    if (gmscript.selectskillid != string.Empty)
                    {
                        SkillData skillData = DataBase.getSkillDataId(gmscript.selectskillid);
                        CharData charData = gmscript.playerData.getCharDataId(gmscript.selectcharid);

                        CharData[] tgChara = { gmscript.playerData.getCharDataId(id) };

                        gmscript.useSkill(skillData, charData, tgChara, gameObject.transform.parent.gameObject);
                    }
                    return;
                }

                // In battle (getWintop is Btl) the item goes straight to selectItem together with
                // the menu object. Elsewhere the item menu opens with Iiu appended. Clearing
                // selectskillid lets the Suc handler tell an item use from a skill use.
                if (gmscript.getWinstr() == "Uim")
                {
                    gmscript.selectitemid = id;
                    gmscript.selectskillid = string.Empty;

                    if (gmscript.getWintop() == "Btl")
                    {
                        gmscript.selectItem(id, gmscript.selectcharid, gameObject.transform.parent.gameObject);
                    }
                    else
                    {
                        gmscript.playSe("touch");
                        gmscript.windowMode = gmscript.windowMode + "Iiu";
                        Instantiate(gmscript.menuItem);
                        Destroy(GameObject.Find("MenuList(Clone)"));
                        return;
                    }
                }

                // Event items are used through the eventScript on the row's parent, with the
                // catalogue record for the row's id.
                if (gmscript.getWinstr() == "Uei")
                {
                    gmscript.selectitemid = id;
                    gmscript.selectskillid = string.Empty;
                    ItemData itemData = DataBase.getItemDataId(id);

                    transform.parent.gameObject.GetComponent<eventScript>().useEventItem(itemData);
                    return;
                }

                // Checks, in order: sp, whether karigoya is set for skill 1900, whether the
                // skill's user allows the current top window (2 needs Dgn, 3 needs Btl, 4 needs
                // Twn), and, for target 10, a pet in the caster's slot. Target 2 then opens a Suc
                // list to pick an ally, target 4 opens the enemy menu with Sse, and any other
                // target uses the skill at once.
                if (gmscript.getWinstr() == "Usk")
                {
                    gmscript.selectitemid = string.Empty;
                    gmscript.selectskillid = id;
                    SkillData skillData = DataBase.getSkillDataId(id);
                    CharData charData = gmscript.playerData.getCharDataId(gmscript.selectcharid);

                    if (charData.getSp() < skillData.sp)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("sptarinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }else if (skillData.id=="1900" && !gmscript.playerData.karigoya)
                    {
                        gmscript.playSe("ng");
                        gmscript.setTextbox(gameObject.transform.parent.GetComponent<MenuList>().textbox, DataBaseText.getText("karigoyadekinai", gmscript.systemData.language), string.Empty, string.Empty);
                    }
                    else
                    {
                        if (skillData.user == 2 && gmscript.getWintop() != "Dgn")
                        {
                            gmscript.playSe("ng");
                            return;
                        }
                        else if (skillData.user == 3 && gmscript.getWintop() != "Btl")
                        {
                            gmscript.playSe("ng");
                            return;
                        }
                        else if (skillData.user == 4 && gmscript.getWintop() != "Twn")
                        {
                            gmscript.playSe("ng");
                            return;
                        }

                        // The caster's slot is the character at index 8 of its obj name.
                        // "TeamChar" is eight characters long, so "TeamChar2" gives slot 2.
                        int charpos = int.Parse(charData.obj.Substring(8, 1));

                        if (skillData.target == 10 && gmscript.playerData.petData[charpos] == null)
                        {
                            gmscript.playSe("ng");
                            return;
                        }

                        gmscript.playSe("touch");

                        if (skillData.target == 2)
                        {
                            gmscript.windowMode = gmscript.windowMode + "Suc";
                            Instantiate(gmscript.menuList);
                            Destroy(gameObject.transform.parent.gameObject);
                        }
                        else if (skillData.target == 4)
                        {
                            gmscript.windowMode = gmscript.windowMode + "Sse";
                            Instantiate(gmscript.menuEnemy);
                            Destroy(gameObject.transform.parent.gameObject);
                        }
                        else
                        {
                            gmscript.useSkill(skillData, charData, null, gameObject.transform.parent.gameObject);
                        }
                    }
                    return;
                }

                // Writes the touched skill id into the selected character's setskill slot
                // selectequipid and moves the tutorial from 17 to 18. It then steps back and
                // returns to the character menu.
                if (gmscript.getWinstr() == "Csk")
                {
                    gmscript.playSe("touch");

                    CharData charData = gmscript.playerData.getCharDataId(gmscript.selectcharid);
                    int slotno = int.Parse(gmscript.selectequipid);

                    charData.setskill[slotno] = id;

                    if (gmscript.playerData.tutorial==17)
                    {
                        gmscript.playerData.tutorial = 18;
                    }

                    gmscript.backWinstr();
                    Instantiate(gmscript.menuChar);
                    Destroy(GameObject.Find("MenuList(Clone)"));
                }
            }
        }
    }

    /// <summary>
    /// This rebuilds the five row objects for the current screen, refills the matching data array
    /// and pagemax (Jim/Wim's are built once in Start), and then redraws the page. Call it after any
    /// change to the bag, storage, party or chest.
    /// </summary>
    public void UpdataDataBase()
    {

        // Old rows are destroyed first. Unity destroys them at the end of the frame, so for the
        // rest of this frame the old and new rows coexist under the menu.
        for (int i = 0; i < list.Length; i++)
        {
            Destroy(list[i]);
        }

        // Creates maxlist rows regardless of the data size, and UpdataPage later hides the ones
        // past the end. The window code must fall into one of the three groups below, because
        // list[i] is used without a check after them.
        for (int i = 0; i < maxlist; i++)
        {
            // Character rows take no panel switching, so the menu's info button is removed. The
            // children a screen does not use are destroyed from each new row.
            if (gmscript.getWinstr() == "Sic" || gmscript.getWinstr() == "Lup" || gmscript.getWinstr() == "Scc" || gmscript.getWinstr() == "Sta" || gmscript.getWinstr() == "Suc" || gmscript.getWinstr() == "Stc" || gmscript.getWinstr() == "Sdc" || gmscript.getWinstr() == "Sjc" || gmscript.getWinstr() == "Rmc" || gmscript.getWinstr() == "Ssc" || gmscript.getWinstr() == "Sei")
            {
                list[i] = Instantiate(listcharPrefab);

                if (transform.Find("button_infochange") != null)
                {
                    Destroy(gameObject.transform.Find("button_infochange").gameObject);
                }

                // Only Scc keeps the coin and price, which show the cure cost.
                if (gmscript.getWinstr() != "Scc")
                {
                    Destroy(list[i].transform.Find("icon_coin").gameObject);
                    Destroy(list[i].transform.Find("price").gameObject);
                }


                // Lup shows level-up and job-up marks in place of hp and sp. Every other character
                // screen drops those marks, and Scc additionally drops hp and sp.
                if (gmscript.getWinstr() == "Lup")
                {

                    Destroy(list[i].transform.Find("hp_cap").gameObject);
                    Destroy(list[i].transform.Find("hp").gameObject);
                    Destroy(list[i].transform.Find("sp_cap").gameObject);
                    Destroy(list[i].transform.Find("sp").gameObject);
                }
                else
                {
                    Destroy(list[i].transform.Find("lvup").gameObject);
                    Destroy(list[i].transform.Find("jobup").gameObject);
                }

                if (gmscript.getWinstr() == "Scc")
                {
                    Destroy(list[i].transform.Find("hp_cap").gameObject);
                    Destroy(list[i].transform.Find("hp").gameObject);
                    Destroy(list[i].transform.Find("sp_cap").gameObject);
                    Destroy(list[i].transform.Find("sp").gameObject);
                }


            }

            // Item rows start with every optional child hidden, and infocategory then turns one
            // group back on: 1 for price, 2 for text, 3 for the stat icon and values, 4 for job
            // icons with text.
            if (gmscript.getWinstr() == "Uim" || gmscript.getWinstr() == "Bim" || gmscript.getWinstr() == "Sim" || gmscript.getWinstr() == "Eim" || gmscript.getWinstr() == "Cim" || gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Wim" || gmscript.getWinstr() == "Kii" || gmscript.getWinstr() == "Koi" || gmscript.getWinstr() == "Smi" || gmscript.getWinstr() == "Smo" || gmscript.getWinstr() == "Uei"|| gmscript.getWinstr() == "Sro"|| gmscript.getWinstr() == "Seo")
            {
                list[i] = Instantiate(listitemPrefab);

                if (gmscript.getWinstr() == "Uei")
                {
                    if (transform.Find("button_infochange") != null)
                    {
                        Destroy(gameObject.transform.Find("button_infochange").gameObject);
                    }
                }

                GameObject icon_coin = list[i].transform.Find("icon_coin").gameObject;
                GameObject price = list[i].transform.Find("price").gameObject;
                GameObject text = list[i].transform.Find("text").gameObject;
                GameObject icon_status = list[i].transform.Find("icon_status").gameObject;
                GameObject at = list[i].transform.Find("at").gameObject;
                GameObject df = list[i].transform.Find("df").gameObject;
                GameObject itl = list[i].transform.Find("itl").gameObject;
                GameObject dex = list[i].transform.Find("dex").gameObject;
                GameObject spr = list[i].transform.Find("spr").gameObject;

                icon_coin.SetActive(false);
                price.SetActive(false);
                text.SetActive(false);
                icon_status.SetActive(false);
                at.SetActive(false);
                df.SetActive(false);
                itl.SetActive(false);
                dex.SetActive(false);
                spr.SetActive(false);

                // Only four job icons are looked up per row, numbered 0 to 3. UpdataPage fills
                // icon j from team slot j.
                GameObject[] icon_job = new GameObject[12];
                for (int j = 0; j < 4; j++)
                {
                    icon_job[j] = list[i].transform.Find("icon_job" + j).gameObject;
                    icon_job[j].SetActive(false);
                }

                if (gmscript.infocategory == 1)
                {
                    icon_coin.SetActive(true);
                    price.SetActive(true);

                    if (gmscript.getWinstr() == "Sim")
                    {
                        // Sim draws its price in red, and UpdataPage shows half the item price
                        // there.
                        price.GetComponent<GUIText>().color = Color.red;
                    }
                }

                if (gmscript.infocategory == 2)
                {
                    text.SetActive(true);
                }

                if (gmscript.infocategory == 3)
                {
                    icon_status.SetActive(true);
                    at.SetActive(true);
                    df.SetActive(true);
                    itl.SetActive(true);
                    dex.SetActive(true);
                    spr.SetActive(true);
                }

                if (gmscript.infocategory == 4)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        icon_job[j].SetActive(true);
                    }

                    text.SetActive(true);
                }
            }

            if (gmscript.getWinstr() == "Usk" || gmscript.getWinstr() == "Csk")
            {
                // Skill rows have no panel to switch, so the menu's info button is removed.
                list[i] = Instantiate(listskillPrefab);
                Destroy(gameObject.transform.Find("button_infochange").gameObject);
            }

            // Parented to the menu and named list0 to list4, which lets the handlers match the
            // "list" prefix and reach the menu through the parent.
            list[i].transform.parent = gameObject.transform;
            list[i].name = "list" + i;

            // Rows are stacked 48 scaled pixels apart: the row and each direct child move down by
            // 48 × i × getScale(). At scale 2, row 3 moves down 288 pixels.
            Rect pos = list[i].transform.GetComponent<GUITexture>().pixelInset;
            pos.y = pos.y - (48 * i * telretia.getScale());
            list[i].transform.GetComponent<GUITexture>().pixelInset = pos;

            // GUITexture children shift through pixelInset and GUIText children through
            // pixelOffset. A child with both components shifts in both.
            for (int j = 0; j < list[i].transform.childCount; j++)
            {
                GameObject child = list[i].transform.GetChild(j).gameObject;
                if (list[i].transform.GetChild(j).GetComponent<GUITexture>() != null)
                {
                    pos = child.transform.GetComponent<GUITexture>().pixelInset;
                    pos.y = pos.y - (48 * i * telretia.getScale());
                    child.transform.GetComponent<GUITexture>().pixelInset = pos;
                }

                if (list[i].transform.GetChild(j).GetComponent<GUIText>() != null)
                {
                    Vector2 vec = child.transform.GetComponent<GUIText>().pixelOffset;
                    vec.y = vec.y - (48 * i * telretia.getScale());
                    child.transform.GetComponent<GUIText>().pixelOffset = vec;
                }
            }

            // In the changing room's equipment list, the texts under icon_status are shifted as well,
            // since they are one level deeper than the loop above reaches.
            if (gmscript.windowMode.IndexOf("SeiIchEim") != -1)
            {
                for (int j = 0; j < list[i].transform.Find("icon_status").transform.childCount; j++)
                {
                    GameObject child = list[i].transform.Find("icon_status").GetChild(j).gameObject;
                    Vector2 vec = child.transform.GetComponent<GUIText>().pixelOffset;
                    vec.y = vec.y - (48 * i * telretia.getScale());
                    child.transform.GetComponent<GUIText>().pixelOffset = vec;
                }
            }
        }

        // Lists every non-null charData entry. The entries are counted first so the array is sized
        // to fit, then copied in order.
        if (gmscript.getWinstr() == "Sic" || gmscript.getWinstr() == "Sjc" || gmscript.getWinstr() == "Sdc")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.charData.Length; i++)
            {
                if (gmscript.playerData.charData[i] != null)
                {
                    listnum++;
                }
            }

            chardata = new CharData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.charData.Length; i++)
            {
                if (gmscript.playerData.charData[i] != null)
                {
                    chardata[listnum] = gmscript.playerData.charData[i];
                    listnum++;
                }
            }

            // Unlike the Jim/Wim and Eim/Cim lists, character lists are sized exactly; pagemax uses
            // the true count in both.
            gmscript.pagemax = Mathf.FloorToInt((float)(chardata.Length - 1) / maxlist);
        }

        // These screens list the non-null teamData entries in slot order.
        if (gmscript.getWinstr() == "Stc" || gmscript.getWinstr() == "Scc" || gmscript.getWinstr() == "Rmc" || gmscript.getWinstr() == "Ssc"|| gmscript.getWinstr() == "Sei")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    listnum++;
                }
            }

            chardata = new CharData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    chardata[listnum] = gmscript.playerData.teamData[i];
                    listnum++;
                }
            }

            gmscript.pagemax = Mathf.FloorToInt((float)(chardata.Length - 1) / maxlist);
        }

        // Suc lists the party the same way, as targets for the pending item or skill.
        if (gmscript.getWinstr() == "Suc")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    listnum++;
                }
            }

            chardata = new CharData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    chardata[listnum] = gmscript.playerData.teamData[i];
                    listnum++;
                }
            }

            gmscript.pagemax = Mathf.FloorToInt((float)(chardata.Length - 1) / maxlist);
        }

        // Only party members whose lvupinfo1 or lvupinfo2 is above 0 are listed.
        if (gmscript.getWinstr() == "Lup")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    if (gmscript.playerData.teamData[i].lvupinfo1 > 0 || gmscript.playerData.teamData[i].lvupinfo2 > 0)
                    {
                        listnum++;
                    }
                }
            }

            chardata = new CharData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.teamData.Length; i++)
            {
                if (gmscript.playerData.teamData[i] != null)
                {
                    if (gmscript.playerData.teamData[i].lvupinfo1 > 0 || gmscript.playerData.teamData[i].lvupinfo2 > 0)
                    {
                        chardata[listnum] = gmscript.playerData.teamData[i];
                        listnum++;
                    }
                }
            }

            gmscript.pagemax = Mathf.FloorToInt((float)(chardata.Length - 1) / maxlist);
        }

        // Bag items from index 4 on. In battle, only items whose eq is 4 or whose chara equals
        // selectcharid are listed; elsewhere every item is.
        if (gmscript.getWinstr() == "Uim")
        {
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null)
                {
                    ItemData tItem = gmscript.playerData.itemData[i];

                    if (gmscript.getWintop() == "Btl")
                    {
                        if (tItem.eq == 4 || (tItem.eq != 4 && tItem.chara == gmscript.selectcharid))
                        {
                            listnum++;
                        }
                    }
                    else
                    {
                        listnum++;
                    }
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null)
                {
                    ItemData tItem = gmscript.playerData.itemData[i];

                    if (gmscript.getWintop() == "Btl")
                    {
                        if (tItem.eq == 4 || (tItem.eq != 4 && tItem.chara == gmscript.selectcharid))
                        {
                            itemdata[listnum] = gmscript.playerData.itemData[i];
                            listnum++;
                        }
                    }
                    else
                    {
                        itemdata[listnum] = gmscript.playerData.itemData[i];
                        listnum++;
                    }
                }
            }

            // With no entries, pagemax keeps its previous value, but listnum is 0, so UpdataPage
            // still hides every row.
            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Catalogue items for sale: those with sell not 0 whose kind, as text, equals
        // gmscript.category, or every catalogue item when isallsell is set. An item tied to an
        // event (eve not -1) appears only once that eventflg is above 0, unless isallsell is set.
        if (gmscript.getWinstr() == "Bim")
        {
            listnum = 0;
            for (int i = 0; i < DataBase.itemData.Length; i++)
            {
                // Concatenating with "" turns the int kind into a string, so kind 2 matches a
                // category of "2".
                if ((DataBase.itemData[i].sell != 0 && ("" + DataBase.itemData[i].item) == gmscript.category) || gmscript.isallsell)
                {
                    if (DataBase.itemData[i].eve == -1)
                    {
                        listnum++;
                    }
                    else if (DataBase.itemData[i].eve != -1 && gmscript.playerData.eventflg[DataBase.itemData[i].eve] > 0)
                    {
                        listnum++;
                    }
                    else if (gmscript.isallsell)
                    {
                        listnum++;
                    }
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 0; i < DataBase.itemData.Length; i++)
            {
                if ((DataBase.itemData[i].sell != 0 && ("" + DataBase.itemData[i].item) == gmscript.category) || gmscript.isallsell)
                {
                    if (DataBase.itemData[i].eve == -1)
                    {
                        itemdata[listnum] = DataBase.itemData[i];
                        listnum++;
                    }
                    else if (DataBase.itemData[i].eve != -1 && gmscript.playerData.eventflg[DataBase.itemData[i].eve] > 0)
                    {
                        itemdata[listnum] = DataBase.itemData[i];
                        listnum++;
                    }
                    else if (gmscript.isallsell)
                    {
                        itemdata[listnum] = DataBase.itemData[i];
                        listnum++;
                    }
                }
            }

            gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
        }

        // Every bag item from index 4 on.
        if (gmscript.getWinstr() == "Sim" || gmscript.getWinstr() == "Kii")
        {
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null)
                {
                    itemdata[listnum] = gmscript.playerData.itemData[i];
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Bag items from index 4 on whose item value is below 4.
        if (gmscript.getWinstr() == "Smi")
        {
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].item < 4)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].item < 4)
                {
                    itemdata[listnum] = gmscript.playerData.itemData[i];
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Items whose jg is 1 and whose craft flag at the selected item's item value is 1. For
        // example, a selected item with item 2 lists items with craft[2] == 1, and an item value
        // outside 0 to 3 lists none.
        if (gmscript.getWinstr() == "Smo")
        {
            ItemData cItem = gmscript.playerData.getItemDataId(gmscript.selectitemid);

            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].jg == 1)
                {
                    if ((cItem.item == 0 && gmscript.playerData.itemData[i].craft[0] == 1) || (cItem.item == 1 && gmscript.playerData.itemData[i].craft[1] == 1) || (cItem.item == 2 && gmscript.playerData.itemData[i].craft[2] == 1) || (cItem.item == 3 && gmscript.playerData.itemData[i].craft[3] == 1))
                    {
                        listnum++;
                    }
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 4; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].jg == 1)
                {
                    if ((cItem.item == 0 && gmscript.playerData.itemData[i].craft[0] == 1) || (cItem.item == 1 && gmscript.playerData.itemData[i].craft[1] == 1) || (cItem.item == 2 && gmscript.playerData.itemData[i].craft[2] == 1) || (cItem.item == 3 && gmscript.playerData.itemData[i].craft[3] == 1))
                    {
                        itemdata[listnum] = gmscript.playerData.itemData[i];
                        listnum++;
                    }
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Lists the selected item's non-null modify entries as catalogue records, one row per
        // entry, with jg set to 1 so their names and stats show.
        if (gmscript.getWinstr() == "Sro")
        {
            ItemData cItem = gmscript.playerData.getItemDataId(gmscript.selectitemid);

            listnum = 0;
            for (int i = 0; i < cItem.modify.Length; i++)
            {
                if (cItem.modify[i] != null)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 0; i < cItem.modify.Length; i++)
            {
                if (cItem.modify[i] != null)
                {
                    itemdata[listnum] = DataBase.getItemDataId(cItem.modify[i]);
                    itemdata[listnum].jg = 1;
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Bag items whose id starts with the same character as the selected item's id. The
        // selected item itself is excluded by comparing bag values.
        if (gmscript.getWinstr() == "Seo")
        {
            ItemData cItem = gmscript.playerData.getItemDataId(gmscript.selectitemid);
            string kind = cItem.id.Substring(0, 1);

            listnum = 0;
            for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].id.Substring(0, 1) == kind && gmscript.playerData.itemData[i].bag != cItem.bag)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].id.Substring(0, 1) == kind && gmscript.playerData.itemData[i].bag != cItem.bag)
                {
                    itemdata[listnum] = gmscript.playerData.itemData[i];
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Every non-null kinkoData entry, in slot order.
        if (gmscript.getWinstr() == "Koi")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.kinkoData.Length; i++)
            {
                if (gmscript.playerData.kinkoData[i] != null)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.kinkoData.Length; i++)
            {
                if (gmscript.playerData.kinkoData[i] != null)
                {
                    itemdata[listnum] = gmscript.playerData.kinkoData[i];
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // Bag items usable by the selected character's job (job[charjob] not 0) whose eq equals
        // the selectequipid slot and which are unequipped or worn by that character. As with Jim
        // and Wim, the array has a spare null slot and pagemax is taken from listnum.
        if (gmscript.getWinstr() == "Eim")
        {
            int charjob = gmscript.playerData.getCharDataId(gmscript.selectcharid).job;
            int itemeq = int.Parse(gmscript.selectequipid);

            listnum = 0;
            for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].job[charjob] != 0 && gmscript.playerData.itemData[i].eq == itemeq)
                {
                    if (gmscript.playerData.itemData[i].chara == "-1" || gmscript.playerData.itemData[i].chara == gmscript.playerData.getCharDataId(gmscript.selectcharid).id)
                    {
                        listnum++;
                    }
                }
            }

            itemdata = new ItemData[listnum + 1];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.itemData.Length; i++)
            {
                if (gmscript.playerData.itemData[i] != null && gmscript.playerData.itemData[i].job[charjob] != 0 && gmscript.playerData.itemData[i].eq == itemeq)
                {
                    if (gmscript.playerData.itemData[i].chara == "-1" || gmscript.playerData.itemData[i].chara == gmscript.playerData.getCharDataId(gmscript.selectcharid).id)
                    {
                        itemdata[listnum] = gmscript.playerData.itemData[i];
                        listnum++;
                    }
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(listnum - 1) / maxlist);
            }
        }

        // Non-null chest entries. Those whose id starts with "58" have jg set to 1 so the row
        // shows their name.
        if (gmscript.getWinstr() == "Cim")
        {

            listnum = 0;
            for (int i = 0; i < gmscript.charangechest.itemdata.Length; i++)
            {
                if (gmscript.charangechest.itemdata[i] != null)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum + 1];
            listnum = 0;
            for (int i = 0; i < gmscript.charangechest.itemdata.Length; i++)
            {
                if (gmscript.charangechest.itemdata[i] != null)
                {
                    itemdata[listnum] = gmscript.charangechest.itemdata[i];
                    if (itemdata[listnum].id.Substring(0, 2) == "58")
                    {
                        itemdata[listnum].jg = 1;
                    }
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(listnum - 1) / maxlist);
            }
        }

        // Every non-null eventitemData entry.
        if (gmscript.getWinstr() == "Uei")
        {

            listnum = 0;
            for (int i = 0; i < gmscript.playerData.eventitemData.Length; i++)
            {
                if (gmscript.playerData.eventitemData[i] != null)
                {
                    listnum++;
                }
            }

            itemdata = new ItemData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.eventitemData.Length; i++)
            {
                if (gmscript.playerData.eventitemData[i] != null)
                {
                    itemdata[listnum] = gmscript.playerData.eventitemData[i];
                    listnum++;
                }
            }

            if (itemdata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(itemdata.Length - 1) / maxlist);
            }
        }

        // The selected character's set skills other than "0000", filtered by user: 1 is always
        // listed, 2 when the top window is Dgn or Twn and the calling window is not Btl, and 3
        // when the calling window is Btl.
        if (gmscript.getWinstr() == "Usk")
        {
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill.Length; i++)
            {
                if (gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill[i] != "0000")
                {
                    SkillData eSkill = DataBase.getSkillDataId(gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill[i]);
                    if (eSkill.user == 1)
                    {
                        listnum++;
                    }

                    if (eSkill.user == 2)
                    {
                        if (gmscript.getWintop() == "Dgn" || gmscript.getWintop() == "Twn")
                        {
                            if (gmscript.getCallstr() != "Btl")
                            {
                                listnum++;
                            }
                        }
                    }

                    if (eSkill.user == 3)
                    {
                        if (gmscript.getCallstr() == "Btl")
                        {
                            listnum++;
                        }
                    }
                }
            }

            skilldata = new SkillData[listnum];
            listnum = 0;
            for (int i = 0; i < gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill.Length; i++)
            {
                if (gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill[i] != "0000")
                {
                    SkillData eSkill = DataBase.getSkillDataId(gmscript.playerData.getCharDataId(gmscript.selectcharid).setskill[i]);
                    if (eSkill.user == 1)
                    {
                        skilldata[listnum] = eSkill;
                        listnum++;
                    }

                    if (eSkill.user == 2)
                    {
                        if (gmscript.getWintop() == "Dgn" || gmscript.getWintop() == "Twn")
                        {
                            if (gmscript.getCallstr() != "Btl")
                            {
                                skilldata[listnum] = eSkill;
                                listnum++;
                            }
                        }
                    }

                    if (eSkill.user == 3)
                    {
                        if (gmscript.getCallstr() == "Btl")
                        {
                            skilldata[listnum] = eSkill;
                            listnum++;
                        }
                    }
                }
            }

            // pagemax is set to 0 here instead of being derived from the count, so this list has
            // one page and no arrows.
            if (skilldata.Length != 0)
            {
                gmscript.pagemax = 0;
            }
        }

        // Slot 0 offers one skill, whose id is 9 plus the job number followed by "00"; job 3 gives
        // "1200". Other slots offer "0000" first, then every learned skill from index 1 on whose
        // third and fourth characters are not "00", which is why the count starts at 1.
        if(gmscript.getWinstr() == "Csk")
        {
            if (gmscript.selectequipid == "0")
            {
                listnum = 1;
                skilldata = new SkillData[1];
                skilldata[0] = DataBase.getSkillDataId(string.Empty + (9 + gmscript.playerData.getCharDataId(gmscript.selectcharid).job) + "00");

            }else{
                listnum = 1;
                for(int i=1; i< gmscript.playerData.getCharDataId(gmscript.selectcharid).skill.Length; i++)
                {
                    if (gmscript.playerData.getCharDataId(gmscript.selectcharid).skill[i] != null && gmscript.playerData.getCharDataId(gmscript.selectcharid).skill[i].Substring(2, 2) != "00")
                    {
                        listnum++;
                    }
                }
                skilldata = new SkillData[listnum];
                listnum = 1;
                skilldata[0] = DataBase.getSkillDataId("0000");
                for(int i=1; i< gmscript.playerData.getCharDataId(gmscript.selectcharid).skill.Length; i++)
                {
                    if (gmscript.playerData.getCharDataId(gmscript.selectcharid).skill[i] != null && gmscript.playerData.getCharDataId(gmscript.selectcharid).skill[i].Substring(2, 2) != "00")
                    {
                        skilldata[listnum] = DataBase.getSkillDataId(gmscript.playerData.getCharDataId(gmscript.selectcharid).skill[i]);
                        listnum++;
                    }
                }
            }

            if (skilldata.Length != 0)
            {
                gmscript.pagemax = Mathf.FloorToInt((float)(skilldata.Length - 1) / maxlist);
            }
        }

        if (gmscript.getWinstr() == "Sta")
        {
                        // Both passes apply the same team-membership test, so the count and the
                        // copy agree. For example, six characters with three in the team give a
                        // three-entry array.
                        listnum = 0;
            for (int j = 0; j < gmscript.playerData.charData.Length; j++)
            {
               if(gmscript.playerData.charData[j]!=null){
                    bool isteam=false;

                    // Characters in none of the four team slots are listed.
                    for(int i=0; i<4; i++){
                        if(gmscript.playerData.teamData[i]!=null && gmscript.playerData.teamData[i].id==  gmscript.playerData.charData[j].id){
                            isteam=true;
                        }
                    }
                    
                    if(!isteam){
                        listnum++;
                    }
                }
            }


            chardata = new CharData[listnum];
            listnum = 0;
            for (int j = 0; j < gmscript.playerData.charData.Length; j++)
            {
                if (gmscript.playerData.charData[j] != null)
                {
                    bool isteam=false;

                    for(int i=0; i<4; i++){
                        if(gmscript.playerData.teamData[i]!=null && gmscript.playerData.teamData[i].id==  gmscript.playerData.charData[j].id){
                            isteam=true;
                        }
                    }
                    
                    if(!isteam){
                        chardata[listnum] = gmscript.playerData.charData[j];
                        listnum++;
                    }
                }
            }
                        gmscript.pagemax = Mathf.FloorToInt((float)(chardata.Length - 1) / maxlist);

        }

        // A list that has shrunk past the page shown goes back to its last page.
        if (gmscript.page > gmscript.pagemax)
        {
            // Max keeps the page at 0 when an empty list has set pagemax to -1.
            gmscript.page = System.Math.Max(gmscript.pagemax, 0);
        }

        // The redraw runs last, once pagemax and page are final for the new data.
        UpdataPage();

    }

    /// <summary>
    /// Binds the current page into the rows. Row i shows entry i + page × maxlist while that index
    /// is below listnum, and is hidden otherwise. With listnum 12 and page 2, rows 0 and 1 show
    /// entries 10 and 11, and rows 2 to 4 are hidden. It also stores each row's id, and eleno for
    /// item rows, for Update to read.
    /// </summary>
    private void UpdataPage()
    {
        for (int i = 0; i < maxlist; i++)
        {
            if (i + (gmscript.page * maxlist) < listnum)
            {
                list[i].SetActive(true);

                // Character rows show a job icon from the male set for sex 0 or the female set for
                // sex 1, indexed by job, along with the localized name, the level (blank on Lup),
                // a position icon, and either hp and sp or the Lup marks.
                if (gmscript.getWinstr() == "Sic" || gmscript.getWinstr() == "Lup" || gmscript.getWinstr() == "Sta" || gmscript.getWinstr() == "Suc" || gmscript.getWinstr() == "Stc" || gmscript.getWinstr() == "Sdc" || gmscript.getWinstr() == "Sjc" || gmscript.getWinstr() == "Rmc" || gmscript.getWinstr() == "Ssc" || gmscript.getWinstr() == "Sei")
                {
                    list[i].GetComponent<MenuList>().id = string.Empty + chardata[i + (gmscript.page * maxlist)].id;

                    Texture[] iconjob = null;
                    if (chardata[i + (gmscript.page * maxlist)].sex == 0)
                    {
                        iconjob = gmscript.iconjob_m;
                    }

                    if (chardata[i + (gmscript.page * maxlist)].sex == 1)
                    {
                        iconjob = gmscript.iconjob_f;
                    }

                    list[i].transform.Find("charchip").GetComponent<GUITexture>().texture = iconjob[chardata[i + (gmscript.page * maxlist)].job];
                    list[i].transform.Find("name").GetComponent<GUIText>().text = chardata[i + (gmscript.page * maxlist)].name[gmscript.systemData.language];
                    if (gmscript.getWinstr() != "Lup")
                    {
                        list[i].transform.Find("lv").GetComponent<GUIText>().text = string.Empty + chardata[i + (gmscript.page * maxlist)].getLv();
                    }
                    else
                    {
                       list[i].transform.Find("lv_cap").GetComponent<GUIText>().text = string.Empty;
                       list[i].transform.Find("lv").GetComponent<GUIText>().text = string.Empty;
                    }

                    // FRONT and BEHIND each pick one of two icons, and any other position clears
                    // the texture.
                    if (chardata[i + (gmscript.page * maxlist)].pos == POS.FRONT)
                    {
                        list[i].transform.Find("pos").GetComponent<GUITexture>().texture = gmscript.iconpos[0];
                    }
                    else if (chardata[i + (gmscript.page * maxlist)].pos == POS.BEHIND)
                    {
                        list[i].transform.Find("pos").GetComponent<GUITexture>().texture = gmscript.iconpos[1];
                    }else{
                        list[i].transform.Find("pos").GetComponent<GUITexture>().texture = null;
                    }


                    if (gmscript.getWinstr() != "Lup")
                    {
                        list[i].transform.Find("hp").GetComponent<GUIText>().text = string.Empty + chardata[i + (gmscript.page * maxlist)].getHp() + "/" + chardata[i + (gmscript.page * maxlist)].getMaxHp();
                        list[i].transform.Find("sp").GetComponent<GUIText>().text = string.Empty + chardata[i + (gmscript.page * maxlist)].getSp() + "/" + chardata[i + (gmscript.page * maxlist)].getMaxSp();
                    }
                    else
                    {
                        // A zero lvupinfo1 or lvupinfo2 clears the matching mark. An lvupinfo2
                        // above 1 adds the new-skill text and moves the tutorial from 16 to 17,
                        // saving the player data immediately.
                        if (chardata[i + (gmscript.page * maxlist)].lvupinfo1 == 0)
                        {
                            list[i].transform.Find("lvup").GetComponent<GUITexture>().texture = null;
                        }

                        if (chardata[i + (gmscript.page * maxlist)].lvupinfo2 == 0)
                        {
                            list[i].transform.Find("jobup").GetComponent<GUITexture>().texture = null;
                        }
                        if (chardata[i + (gmscript.page * maxlist)].lvupinfo2 > 1)
                        {
                            if (gmscript.playerData.tutorial==16)
                            {
                                gmscript.playerData.tutorial = 17;
                                gmscript.SavePlayerdata();
                            }
                            list[i].transform.Find("newskill").GetComponent<GUIText>().text = DataBaseText.getText("getnewskill",gmscript.systemData.language);
                        }
                    }
                }

                // Cure cost for Scc. Each counted status adds level × 10, because every branch
                // adds the same amount, so a level 12 character with two statuses costs 240. The
                // figure is written into the price text that the Scc handler parses back.
                if (gmscript.getWinstr() == "Scc")
                {
                    list[i].GetComponent<MenuList>().id = string.Empty + chardata[i + (gmscript.page * maxlist)].id;

                    Texture[] iconjob = null;
                    if (chardata[i + (gmscript.page * maxlist)].sex == 0)
                    {
                        iconjob = gmscript.iconjob_m;
                    }

                    if (chardata[i + (gmscript.page * maxlist)].sex == 1)
                    {
                        iconjob = gmscript.iconjob_f;
                    }

                    list[i].transform.Find("charchip").GetComponent<GUITexture>().texture = iconjob[chardata[i + (gmscript.page * maxlist)].job];
                    list[i].transform.Find("name").GetComponent<GUIText>().text = chardata[i + (gmscript.page * maxlist)].name[gmscript.systemData.language];
                    list[i].transform.Find("lv").GetComponent<GUIText>().text = string.Empty + chardata[i + (gmscript.page * maxlist)].getLv();
                    if (gmscript.getWinstr() == "Scc")
                    {
                        int price = 0;
                        int kk = 0;
                        for (int j = 1; j < 26; j++)
                        {
                            // Status 1 counts whenever it is non-zero, even if negative. The other
                            // statuses count only when above 0.
                            if (chardata[i + (gmscript.page * maxlist)].getStatus(j) > 0 || (j == 1 && chardata[i + (gmscript.page * maxlist)].getStatus(1) != 0))
                            {

                                if (j == 1)
                                {
                                    price = price + (chardata[i + (gmscript.page * maxlist)].getLv() * 10);
                                }
                                else if (j == 4)
                                {
                                    price = price + (chardata[i + (gmscript.page * maxlist)].getLv() * 10);
                                }
                                else if (j == 5)
                                {
                                    price = price + (chardata[i + (gmscript.page * maxlist)].getLv() * 10);
                                }
                                else
                                {
                                    price = price + (chardata[i + (gmscript.page * maxlist)].getLv() * 10);
                                }

                                // At most nine status icons are shown, icon_status0 to
                                // icon_status8, while the cost keeps adding every counted status.
                                if (kk < 9)
                                {
                                    list[i].transform.Find("icon_status" + kk).GetComponent<GUITexture>().texture = gmscript.iconijou[j];
                                    kk++;
                                }
                            }
                        }
                        list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + price;
                    }
                }

                // Item rows show an icon loaded from Resources by the item's icon name, "E" when
                // chara is not "-1", the real name when jg is 1 or the unknown name otherwise, and
                // an experience bar, followed by the panel chosen by infocategory.
                if (gmscript.getWinstr() == "Uim" || gmscript.getWinstr() == "Bim" || gmscript.getWinstr() == "Sim" || gmscript.getWinstr() == "Eim" || gmscript.getWinstr() == "Cim" || gmscript.getWinstr() == "Jim" || gmscript.getWinstr() == "Wim" || gmscript.getWinstr() == "Kii" || gmscript.getWinstr() == "Koi" || gmscript.getWinstr() == "Smi" || gmscript.getWinstr() == "Smo" || gmscript.getWinstr() == "Uei"|| gmscript.getWinstr() == "Sro"|| gmscript.getWinstr() == "Seo")
                {
                    Texture2D iconItem = Resources.Load("Images/icon/item/" + itemdata[i + (gmscript.page * maxlist)].icon) as Texture2D;
                    list[i].transform.Find("icon").GetComponent<GUITexture>().texture = iconItem;

                    if (itemdata[i + (gmscript.page * maxlist)].chara != "-1")
                    {
                        list[i].transform.Find("equip").GetComponent<GUIText>().text = "E";
                    }
                    else
                    {
                        list[i].transform.Find("equip").GetComponent<GUIText>().text = string.Empty;
                    }

                    if (itemdata[i + (gmscript.page * maxlist)].jg == 1)
                    {
                        list[i].transform.Find("name").GetComponent<GUIText>().text = itemdata[i + (gmscript.page * maxlist)].getName(gmscript.systemData.language);
                    }
                    else
                    {
                        list[i].transform.Find("name").GetComponent<GUIText>().text = itemdata[i + (gmscript.page * maxlist)].unknown[gmscript.systemData.language];
                    }

                    // The bar width is 40 scaled pixels × exp / getNextExp(), and a getNextExp of
                    // 0 leaves it empty. Exp 30 of 120 at scale 2 gives 40 × 0.25 × 2 = 20 pixels.
                    float exp = 0;
                    if (itemdata[i + (gmscript.page * maxlist)].getNextExp() != 0)
                    {
                        exp = (float)itemdata[i + (gmscript.page * maxlist)].exp / (float)itemdata[i + (gmscript.page * maxlist)].getNextExp();
                    }

                    Rect exp_rect = list[i].transform.Find("exp_bar").GetComponent<GUITexture>().pixelInset;
                    exp_rect.width = (int)(40 * exp * telretia.getScale());
                    list[i].transform.Find("exp_bar").GetComponent<GUITexture>().pixelInset = exp_rect;

                    // The second bar shows only when exp has reached getNextExp and that value is
                    // not 0.
                    if (itemdata[i + (gmscript.page * maxlist)].exp < itemdata[i + (gmscript.page * maxlist)].getNextExp() || itemdata[i + (gmscript.page * maxlist)].getNextExp() == 0)
                    {
                        list[i].transform.Find("exp_bar2").transform.gameObject.SetActive(false);
                    }
                    else
                    {
                        list[i].transform.Find("exp_bar2").transform.gameObject.SetActive(true);
                    }

                    // Price shown per screen: the catalogue price on Bim, half of it on Sim (95
                    // shows 47), the selected item's cost against this entry on Smo, Sro and Seo,
                    // and on Jim a tenth of the price, or the kanteichokugo text once jg is 1.
                    if (gmscript.infocategory == 1)
                    {
                        if (gmscript.getWinstr() == "Scc")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].price;
                        }

                        if (gmscript.getWinstr() == "Bim")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].price;
                        }

                        if (gmscript.getWinstr() == "Sim")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].price / 2;
                        }

                        if (gmscript.getWinstr() == "Smo")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + gmscript.playerData.getItemDataId(gmscript.selectitemid).getModifyCost(itemdata[i + (gmscript.page * maxlist)]);
                        }

                        if (gmscript.getWinstr() == "Sro")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + gmscript.playerData.getItemDataId(gmscript.selectitemid).getRemoveCost(itemdata[i + (gmscript.page * maxlist)]);
                        }

                        if (gmscript.getWinstr() == "Seo")
                        {
                            list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + gmscript.playerData.getItemDataId(gmscript.selectitemid).getExtractCost(itemdata[i + (gmscript.page * maxlist)]);
                        }

                        if (gmscript.getWinstr() == "Jim")
                        {
                            if (itemdata[i + (gmscript.page * maxlist)].jg == 0)
                            {
                                list[i].transform.Find("price").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].price / 10;
                            }
                            else
                            {
                                list[i].transform.Find("price").GetComponent<GUIText>().text = DataBaseText.getText("kanteichokugo",gmscript.systemData.language);
                            }
                        }
                    }

                    // Shows the description in the player's language, or the mikantei text when jg
                    // is not 1.
                    if (gmscript.infocategory == 2)
                    {
                        if (itemdata[i + (gmscript.page * maxlist)].jg == 1)
                        {
                            list[i].transform.Find("text").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].text[gmscript.systemData.language];
                        }
                        else
                        {
                            list[i].transform.Find("text").GetComponent<GUIText>().text = DataBaseText.getText("mikantei",gmscript.systemData.language);

                        }
                    }

                    // Shows at, df, itl, the getTcn value in the dex field, and spr, or "?" in
                    // each field for items whose jg is not 1.
                    if (gmscript.infocategory == 3)
                    {
                        if (itemdata[i + (gmscript.page * maxlist)].jg == 1)
                        {
                            list[i].transform.Find("at").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].getAt();
                            list[i].transform.Find("df").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].getDf();
                            list[i].transform.Find("itl").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].getItl();
                            list[i].transform.Find("dex").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].getTcn();
                            list[i].transform.Find("spr").GetComponent<GUIText>().text = string.Empty + itemdata[i + (gmscript.page * maxlist)].getSpr();
                        }
                        else
                        {
                            list[i].transform.Find("at").GetComponent<GUIText>().text = "?";
                            list[i].transform.Find("df").GetComponent<GUIText>().text = "?";
                            list[i].transform.Find("itl").GetComponent<GUIText>().text = "?";
                            list[i].transform.Find("dex").GetComponent<GUIText>().text = "?";
                            list[i].transform.Find("spr").GetComponent<GUIText>().text = "?";
                        }
                    }

                    // An item with eq 4 shows the soubihuka text. An item worn by someone shows
                    // that character's name with soubichu. Otherwise each team slot j gets its
                    // member's job icon when the item's job flag for that job is not 0, or a
                    // cleared icon, so teamData must have no more than four slots.
                    if (gmscript.infocategory == 4)
                    {
                        if (itemdata[i + (gmscript.page * maxlist)].eq == 4)
                        {
                            list[i].transform.Find("text").GetComponent<GUIText>().text = DataBaseText.getText("soubihuka",gmscript.systemData.language);
                        }
                        else if (itemdata[i + (gmscript.page * maxlist)].chara != "-1")
                        {
                            list[i].transform.Find("text").GetComponent<GUIText>().text = gmscript.playerData.getCharDataId(itemdata[i + (gmscript.page * maxlist)].chara).name[0] + DataBaseText.getText("soubichu",gmscript.systemData.language);
                        }
                        else
                        {
                            list[i].transform.Find("text").GetComponent<GUIText>().text = string.Empty;
                            for (int j = 0; j < gmscript.playerData.teamData.Length; j++)
                            {
                                if (gmscript.playerData.teamData[j] != null && itemdata[i + (gmscript.page * maxlist)].job[gmscript.playerData.teamData[j].job] != 0)
                                {
                                    Texture[] iconjob = null;
                                    if (gmscript.playerData.teamData[j].sex == 0)
                                    {
                                        iconjob = gmscript.iconjob_m;
                                    }

                                    if (gmscript.playerData.teamData[j].sex == 1)
                                    {
                                        iconjob = gmscript.iconjob_f;
                                    }

                                    list[i].transform.Find("icon_job" + j).GetComponent<GUITexture>().texture = iconjob[gmscript.playerData.teamData[j].job];
                                }
                                else
                                {
                                    list[i].transform.Find("icon_job" + j).GetComponent<GUITexture>().texture = null;
                                }
                            }
                        }
                    }

                    // These screens list catalogue, chest or event-item records, so rows carry the
                    // item id. The other screens carry the bag slot, which the handlers look up.
                    if (gmscript.getWinstr() == "Bim" || gmscript.getWinstr() == "Cim" || gmscript.getWinstr() == "Uei" || gmscript.getWinstr() == "Sro")
                    {
                        // Bim, Cim, Uei and Sro rows carry catalogue, chest or event-item records,
                        // so the row id is the item id. The other item screens use the bag value,
                        // which the handlers pass to getItemDataId or getKinkoDataId.
                        list[i].GetComponent<MenuList>().id = itemdata[i + (gmscript.page * maxlist)].id;
                    }
                    else
                    {
                        list[i].GetComponent<MenuList>().id = itemdata[i + (gmscript.page * maxlist)].bag;
                    }
                    // eleno is the row's entry index, with the page offset.
                    list[i].GetComponent<MenuList>().eleno = i + (gmscript.page * maxlist);
                }

                // Skill rows show the id used by the handlers, an icon from iconskill by the
                // skill's icon index, the localized name, the sp cost and the text.
                if (gmscript.getWinstr() == "Usk" || gmscript.getWinstr() == "Csk")
                {
                    list[i].GetComponent<MenuList>().id = skilldata[i + (gmscript.page * maxlist)].id;
                    list[i].transform.Find("icon").GetComponent<GUITexture>().texture = gmscript.iconskill[skilldata[i + (gmscript.page * maxlist)].icon];
                    list[i].transform.Find("name").GetComponent<GUIText>().text = string.Empty + skilldata[i + (gmscript.page * maxlist)].name[gmscript.systemData.language];
                    list[i].transform.Find("sp").GetComponent<GUIText>().text = string.Empty + skilldata[i + (gmscript.page * maxlist)].sp;
                    list[i].transform.Find("text").GetComponent<GUIText>().text = string.Empty + skilldata[i + (gmscript.page * maxlist)].text[gmscript.systemData.language];
                }
            }
            else
            {
                listno = -1;
                list[i].SetActive(false);
            }
        }

        // A pagemax below 1 covers both a single page (0) and an empty list (-1), and both hide
        // the arrows.
        if (gmscript.pagemax < 1)
        {
            buttonright.SetActive(false);
            buttonleft.SetActive(false);
        }
        else
        {
            buttonright.SetActive(true);
            buttonleft.SetActive(true);
        }
    }
}
