/*
 * Draws the 20-by-20 minimap for the player's current dungeon floor: terrain chips, marks, chest
 * icons and a blinking team marker. The same component sits on the root object and on the team
 * marker. Start does the layout and drawing only on the root named "MenuMap(Clone)", and Update
 * blinks only on the object named "teammark". MapUpData reads the explored-cell records in
 * gmscript.playerData, finds each grid cell by name and writes textures into it. It depends on the
 * scale and origin fields that Start sets before calling it.
 */
using UnityEngine;

public class MenuMap : MonoBehaviour
{
    telretia2DScript telretia;
    gmScript gmscript;

	public GameObject mapchip;
    public Texture teamimage;

    /// <summary>
    /// Indexed by a record's chip number. mapimage1 is for permanent records, and mapimage2 is for
    /// one-time records, which draw over them.
    /// </summary>
    public Texture[] mapimage1;
    public Texture[] mapimage2;
    /// <summary>
    /// Mark textures indexed by mark chip number. Index 20 is used for every chest cell.
    /// </summary>
    public Texture[] markimage;

    /// <summary>
    /// Frame counter for the team marker blink. Only the teammark instance advances it.
    /// </summary>
    int count;
    bool ismark;

    /// <summary>
    /// Records for the current dungeon and floor, picked by MapUpData. The onetime and mark arrays
    /// are read at the same index as the base record.
    /// </summary>
    AutoMapData mapdata;
    AutoMapData mapdata_onetime;
    AutoMapData mapdata_mark;

    /// <summary>
    /// Layout in pixels derived from the camera scale. Each cell is 10 times scale, and the grid
    /// origin is (100, 450) times scale.
    /// </summary>
    float scale;
    float size;
    float start_x;
    float start_y;

    void Awake()
    {
        // Runs on every object with this component, before Start, so scaling also applies to
        // objects that skip Start's drawing.
        GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(gameObject);
    }

    void Start()
    {
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

        // Only the root sets the layout and draws. Other instances keep zero layout values.
        if (gameObject.name == "MenuMap(Clone)")
        {
            this.scale = this.telretia.getScale();
            this.size = 10.0f * this.scale;
            this.start_x = 100.0f * this.scale;
            this.start_y = 450.0f * this.scale;

            this.count = 0;

            this.MapUpData();
        }
    }

    /// <summary>
    /// Clears and rebuilds every map and mark cell from saved data, then moves the team marker and
    /// sets the dungeon and floor captions. Call it on the root instance, since the layout fields
    /// are set only there.
    /// </summary>
    public void MapUpData()
    {
        this.mapdata = null;
        this.mapdata_onetime = null;
        this.mapdata_mark = null;

        // Dungeon 50 uses the separate ijigenautomap arrays instead of a per-floor record, so the
        // search is skipped. Otherwise an automap entry for dungeon placeData[0] and floor
        // placeData[1] is expected, and if several match, the last one wins.
        if (gmscript.playerData.placeData[0] != 50)
        {
            for (int i = 0; i < gmscript.playerData.automap.Length; i++)
            {
                if (gmscript.playerData.automap[i] != null)
                {
                    if (gmscript.playerData.automap[i].dungeon == gmscript.playerData.placeData[0])
                    {
                        if (gmscript.playerData.automap[i].floor == gmscript.playerData.placeData[1])
                        {
                            this.mapdata = gmscript.playerData.automap[i];
                            this.mapdata_onetime = gmscript.playerData.automap_onetime[i];
                            this.mapdata_mark = gmscript.playerData.automap_mark[i];
                        }
                    }
                }
            }
        }

        // j is the row and i is the column, and cell = j * 20 + i, so row 2, column 3 is cell 43.
        for (int j = 0; j < 20; j++)
        {
            for (int i = 0; i < 20; i++)
            {
				GameObject temp = GameObject.Find ("map" + j + "_" + i);
				// Cleared first so that cells without a record show nothing left over from an
				// earlier draw.
				temp.transform.GetComponent<GUITexture>().texture = null;
                int cell = j * 20 + i;
                if (gmscript.playerData.placeData[0] == 50)
                {
                    if (gmscript.playerData.ijigenautomap[cell] != null)
                    {
                        int chip = gmscript.playerData.ijigenautomap[cell].map;
						temp.transform.GetComponent<GUITexture>().texture = this.mapimage1[chip];
                    }
                }
                else
                {
                    if (this.mapdata.maprecord[cell] != null)
                    {
                        int chip = this.mapdata.maprecord[cell].mapchip;
						temp.transform.GetComponent<GUITexture>().texture = this.mapimage1[chip];
                    }
                    // A one-time record replaces the permanent chip's texture in the same cell.
                    if (this.mapdata_onetime.maprecord[cell] != null)
                    {
                        int chip = this.mapdata_onetime.maprecord[cell].mapchip;
						temp.transform.GetComponent<GUITexture>().texture = this.mapimage2[chip];
                    }
                }

                GameObject temp2 = GameObject.Find("mark"+ j +"_"+ i);
                temp2.transform.GetComponent<GUITexture>().texture = null;
                if (gmscript.playerData.placeData[0] == 50)
                {
                    if (gmscript.playerData.ijigenautomap_mark[cell] != null)
                    {
                        int chip = gmscript.playerData.ijigenautomap_mark[cell].map;
                        temp2.transform.GetComponent<GUITexture>().texture = this.markimage[chip];
                    }
                }
                else
                {
                    if (this.mapdata_mark.maprecord[cell] != null)
                    {
                        int chip = this.mapdata_mark.maprecord[cell].mapchip;
                        temp2.transform.GetComponent<GUITexture>().texture = this.markimage[chip];
                    }
                }
                // Chest icons appear only when a non-null team member has job 4 or when
                // gmscript.ismapchest is set.
                bool ischestmark = false;
                for (int v = 0; v < gmscript.playerData.teamData.Length; v++)
                {
                    if (gmscript.playerData.teamData[v] != null && gmscript.playerData.teamData[v].job == 4)
                    {
                        ischestmark = true;
                        break;
                    }
                }
                if(ischestmark || gmscript.ismapchest)
                {
                    for (int v = 0; v < gmscript.playerData.dungeonChest.Length; v++)
                    {
                        if (gmscript.playerData.dungeonChest[v] != null)
                        {
                            int[] place = gmscript.playerData.placeData;
                            int[] chestplace = gmscript.playerData.dungeonChest[v].place;
                            // In dungeon 50 a chest from any dungeon matches, but the floor must
                            // still match.
                            if (chestplace[0] == place[0] || place[0] == 50)
                            {
                                if (chestplace[1] == place[1])
                                {
                                    // Both the chest's row and column must lie strictly within 4
                                    // of the player's, so a player at row 10 sees chests in rows 7
                                    // to 13.
                                    if(chestplace[2] == j && chestplace[3] == i && chestplace[2] > place[2] - 4 && chestplace[2] < place[2] + 4 && chestplace[3] > place[3] - 4 && chestplace[3] < place[3] + 4)
                                    {
                                        // The icon is drawn only if the chest still holds at least
                                        // one item.
                                        bool isnot = true;
                                        for (int i2 = 0; i2 < gmscript.playerData.dungeonChest[v].itemdata.Length; i2++)
                                        {
                                            if(gmscript.playerData.dungeonChest[v].itemdata[i2] != null)
                                            {
                                                isnot = false;
                                                break;
                                            }
                                        }
                                        if (!isnot)
                                        {
                                            temp2.transform.GetComponent<GUITexture>().texture = this.markimage[20];
                                        }
                                    }
                                }
                            }
                            // With ismapchest set, every chest on this floor is marked whatever
                            // its distance or contents, which overrides the result of the nearby
                            // check.
                            if (gmscript.ismapchest)
                            {
                                if (chestplace[0] == place[0] || place[0] == 50)
                                {
                                    if (chestplace[1] == place[1])
                                    {
                                        if (chestplace[2] == j && chestplace[3] == i)
                                        {
                                            temp2.transform.GetComponent<GUITexture>().texture = this.markimage[20];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        GameObject tm = transform.Find("teammark").gameObject;
        Rect pos_tm = tm.transform.GetComponent<GUITexture>().pixelInset;
        // The column sets x, and the row moves down from start_y. At scale 1, row 2, column 5
        // gives x = 150 and y = 430.
        pos_tm.x = this.start_x + ((float)gmscript.playerData.placeData[3])*this.size;
        pos_tm.y = this.start_y - ((float)gmscript.playerData.placeData[2])*this.size;
        tm.transform.GetComponent<GUITexture>().pixelInset = pos_tm;

		// The name tables are indexed by systemData.language.
		this.transform.Find ("TextDungeon").gameObject.GetComponent<GUIText> ().text = DataBase.getDungeonName (gmscript.playerData.placeData) [gmscript.systemData.language];
		this.transform.Find ("TextFloor").gameObject.GetComponent<GUIText> ().text = DataBase.getDungeonFloorName (gmscript.playerData.placeData) [gmscript.systemData.language];
    }
    void Update()
    {
        if (gameObject.name == "teammark")
        {
            // count climbs from 0 to 11 before toggling, so the marker switches between hidden and
            // shown every 12 frames.
            if (this.count > 10)
            {
                if (this.ismark)
                {
                    this.transform.GetComponent<GUITexture>().texture = null;
                    this.ismark = false;
                }
                else
                {
                    this.transform.GetComponent<GUITexture>().texture = this.teamimage;
                    this.ismark = true;
                }
                this.count = 0;
            }
            else
            {
                this.count++;
            }
        }
    }
}
