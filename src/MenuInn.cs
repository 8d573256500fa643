/*
 * Runs the inn screen. Start removes any loading and tutorial-mark objects, adds a text box under
 * this object, and moves the tutorial step from 15 to 16. If the game manager holds level-up flags
 * from an earlier stay, Start opens the level-up list. A stay hands a screen transition to the
 * game manager, then restores and levels up the team and sets the flags that the next Start of the
 * inn reads. The other buttons push window-mode codes or pop one through the game manager before
 * calling showWindow.
 */
using UnityEngine;

/*◇-----メニュー・宿屋-----◇*/
public class MenuInn : MonoBehaviour {
    //スクリプト
    private telretia2DScript telretia;
    private gmScript gmscript;
    private MenuInn innscript;
    //テキストボックス
    private GameObject textbox;
    private GameObject[] delscreen;
    private int move;
    private GameObject[] showscreen1;
    private int wait1;
    private string bgm1;
    private GameObject[] showscreen2;
    private int wait2;
    private string bgm2;
    private GameObject[] delobj;
    //睡眠モード
    public int sleepmode;
    private int count;
    private int count_max;
    private bool lvupchar;
    /// <summary>
    /// Scaling runs in Awake, so this object is sized by the Main Camera component before any Start
    /// runs.
    /// </summary>
    void Awake(){
		//スクリーン調整
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(this.gameObject);
    }
    void Start(){
        //スクリプト
        telretia=GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
        gmscript=GameObject.Find("GameManager").GetComponent<gmScript>();
        //ローディング削除
        if(GameObject.Find("loading(Clone)")!=null){Destroy(GameObject.Find("loading(Clone)"));}
        //テキストボックス
        textbox=Object.Instantiate(gmscript.winText);
        textbox.transform.parent=this.gameObject.transform;
        //マーク削除
        if(GameObject.Find("tutorialmark(Clone)")!=null){Destroy(GameObject.Find("tutorialmark(Clone)"));}
        // Only step 15 moves on. Any other tutorial value is left as it is.
        if(gmscript.playerData.tutorial==15){gmscript.playerData.tutorial=16;}
        //テキストボックス設定
        gmscript.setTextbox(
            textbox,DataBaseText.getText("inncomment0",gmscript.systemData.language),
            DataBaseText.getText("inncomment1",gmscript.systemData.language),DataBaseText.getText("inncomment2",gmscript.systemData.language));
        //レベルアップ一覧 (once: its back opens the inn again)
        if(gmscript.lvupchar1||gmscript.lvupchar2){
            // Both flags are cleared before the window opens, so a later Start of the inn does not
            // show the list a second time.
            gmscript.lvupchar1=false;
            gmscript.lvupchar2=false;
            gmscript.windowMode+="Lup";
            gmscript.showWindow(this.gameObject);
        }
    }
    void Update(){
        if(telretia.getTouchDown(this.gameObject)&&gmscript.isCommand){}
    }
    //Button-Exit
    public void buttonExit(){
        // backWinstr pops the inn's window-mode code first, so showWindow opens the mode the inn
        // was reached from.
        gmscript.backWinstr();
        gmscript.showWindow(this.gameObject);
    }
    //Button-Stay
    public void buttonStay(){
        // Status 1 equal to 0 is the condition used for both the check and the healing loop; if no
        // member in the team array meets it, the stay is refused and no one is healed.
        bool flag1a=false;
        for(int a=0; a<gmscript.playerData.teamData.Length; a++){
            if(gmscript.playerData.teamData[a]!=null&&gmscript.playerData.teamData[a].getStatus(1)==0){
                flag1a=true;
            }
        }
        if(!flag1a){
            gmscript.playSe("ng");
            gmscript.setTextbox(null,
                DataBaseText.getText("daremoinai",gmscript.systemData.language),string.Empty,string.Empty);
            return;
        }
        //宿屋モードON
        gmscript.playSe("touch");
        gmscript.playBGM("inn",false);
        // The arguments follow ShiftScreen's parameter order. The inn prefab is the first screen
        // to show, with wait 340 and the "town" music. The second screen slot gets an empty
        // one-element array, 0 and null. The live MenuInn(Clone) is the object to remove.
        delscreen=new GameObject[1];
        move=30;
        showscreen1=new GameObject[1]{gmscript.menuInn};
        wait1=340;
        bgm1="town";
        showscreen2=new GameObject[1];
        wait2=0;
        bgm2=null;
        delobj=new GameObject[1]{GameObject.Find("MenuInn(Clone)")};
        gmscript.ShiftScreen(delscreen,move,showscreen1,wait1,bgm1,showscreen2,wait2,bgm2,delobj,true,true);
        // Both flags are reset so they reflect only this stay. The loop then sets them if any
        // member gained anything. For example, if one member gets lvupinfo1 = 1 and another gets
        // 0, then lvupchar1 is true and lvupchar2 stays false.
        gmscript.lvupchar1=false;
        gmscript.lvupchar2=false;
        for(int a=0; a<gmscript.playerData.teamData.Length; a++){
            if(gmscript.playerData.teamData[a]!=null&&gmscript.playerData.teamData[a].getStatus(1)==0){
                //レベルアップポイント
                gmscript.playerData.teamData[a].lvupinfo1=gmscript.playerData.teamData[a].upLevel();
                gmscript.playerData.teamData[a].lvupinfo2=gmscript.playerData.teamData[a].upJobLevel();;
                //HP・SP
                gmscript.playerData.teamData[a].setHp(gmscript.playerData.teamData[a].getMaxHp());
                gmscript.playerData.teamData[a].setSp(gmscript.playerData.teamData[a].getMaxSp());
                if(gmscript.playerData.teamData[a].lvupinfo1>0){gmscript.lvupchar1=true;};
                if(gmscript.playerData.teamData[a].lvupinfo2>0){gmscript.lvupchar2=true;};
            }
        }
    }
    //Button-Stock
    public void buttonStock(){
        // Appends a three-letter code to the window-mode string; backWinstr drops it
        // again, so each push must be matched when leaving.
        gmscript.windowMode+="Kii";
        gmscript.showWindow(this.gameObject);
    }
    //Button-Take
    public void buttonTake(){
        // Uses the same push pattern as buttonStock, with the "Koi" code.
        gmscript.windowMode+="Koi";
        gmscript.showWindow(this.gameObject);
    }
    //Button-Help
    public void buttonHelp(){Application.OpenURL("http://game-help.example/dungeonrpg/help_jp#inn");}
}
