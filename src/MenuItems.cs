/*
 * Shows one item's detail panel and runs its action buttons. The same component sits on the panel
 * object named "MenuItem(Clone)" and on its child buttons. Start builds the panel only on the
 * panel instance: it picks the item and removes buttons to match the current window-mode code,
 * then fills the icon, name, stats, resistances, gem slots and who can equip the item. Button
 * instances find the panel's component in Start and read its itemdata when touched in Update. Each
 * action works through gmScript (money, item list, tutorial step, window-mode string) and most
 * then replace the panel with a new list menu.
 */
using UnityEngine;

/*◇-----アイテム情報-----◇*/
public class MenuItems : MonoBehaviour {
    //スクリプト
	private telretia2DScript telretia;
	private gmScript gmscript;
	private MenuItems itemscript;
    //ゲームデータ
	private ItemData itemdata;
    //テキストボックス
	private GameObject textbox;
    void Awake(){
		//スクリーン調整
		GameObject.Find("Main Camera").GetComponent<telretia2DScript>().setScaling(this.gameObject);
    }
    void Start(){
        //スクリプト
		telretia=GameObject.Find("Main Camera").GetComponent<telretia2DScript>();
		gmscript=GameObject.Find("GameManager").GetComponent<gmScript>();
		// Every instance, panel or button, points at the panel's component. This is how a button
		// reaches the item the panel shows.
		itemscript=GameObject.Find("MenuItem(Clone)").GetComponent<MenuItems>();
		//テキストボックス
		if(this.gameObject.name=="MenuItem(Clone)"){
			textbox=Object.Instantiate(gmscript.winText);
			textbox.transform.parent=this.gameObject.transform;
            //矢印削除
            Destroy(gmscript.arrow);
			// The current window-mode code decides which controls remain. "Iiu" keeps use and
			// dump, "Iie" keeps equip, "Iib" keeps buy with coin and price, "Iis" keeps sell with
			// price, and "Iic" keeps modify, remove and extract.
			if(gmscript.getWinstr()=="Iiu"){
				itemdata=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				Destroy(this.transform.Find("button_equip").gameObject);
				Destroy(this.transform.Find("button_buy").gameObject);
				Destroy(this.transform.Find("button_sell").gameObject);
				Destroy(this.transform.Find("button_modify").gameObject);
				Destroy(this.transform.Find("button_remove").gameObject);
                Destroy(this.transform.Find("button_extract").gameObject);
				Destroy(this.transform.Find("coin").gameObject);
				Destroy(this.transform.Find("price").gameObject);
			}
			if(gmscript.getWinstr()=="Iie"){
				itemdata=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				Destroy(this.transform.Find("button_use").gameObject);
				Destroy(this.transform.Find("button_buy").gameObject);
				Destroy(this.transform.Find("button_sell").gameObject);
				Destroy(this.transform.Find("button_modify").gameObject);
				Destroy(this.transform.Find("button_remove").gameObject);
                Destroy(this.transform.Find("button_extract").gameObject);
				Destroy(this.transform.Find("button_dump").gameObject);
				Destroy(this.transform.Find("coin").gameObject);
				Destroy(this.transform.Find("price").gameObject);
			}
			if(gmscript.getWinstr()=="Iib"){
				// Buying looks the id up in the DataBase catalogue rather than the player's items,
				// since the item is not owned yet.
				itemdata=DataBase.getItemDataId(gmscript.selectitemid);
				Destroy(this.transform.Find("button_use").gameObject);
				Destroy(this.transform.Find("button_equip").gameObject);
				Destroy(this.transform.Find("button_sell").gameObject);
				Destroy(this.transform.Find("button_modify").gameObject);
				Destroy(this.transform.Find("button_remove").gameObject);
                Destroy(this.transform.Find("button_extract").gameObject);
				Destroy(this.transform.Find("button_dump").gameObject);
				this.transform.Find("price").GetComponent<GUIText>().text=string.Empty+itemdata.price;
			}
			if(gmscript.getWinstr()=="Iis"){
				itemdata=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				Destroy(this.transform.Find("button_use").gameObject);
				Destroy(this.transform.Find("button_equip").gameObject);
				Destroy(this.transform.Find("button_buy").gameObject);
				Destroy(this.transform.Find("button_modify").gameObject);
				Destroy(this.transform.Find("button_remove").gameObject);
                Destroy(this.transform.Find("button_extract").gameObject);
				Destroy(this.transform.Find("button_dump").gameObject);
				this.transform.Find("price").GetComponent<GUIText>().color=Color.red;
				// The sell price uses integer division, so a price of 75 shows 37. This matches
				// the amount button_sell adds.
				this.transform.Find("price").GetComponent<GUIText>().text=string.Empty+itemdata.price/2;
			}
			if(gmscript.getWinstr()=="Iic"){
				itemdata=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				Destroy(this.transform.Find("button_use").gameObject);
				Destroy(this.transform.Find("button_equip").gameObject);
				Destroy(this.transform.Find("button_buy").gameObject);
				Destroy(this.transform.Find("button_sell").gameObject);
                Destroy(this.transform.Find("button_dump").gameObject);
				Destroy(this.transform.Find("coin").gameObject);
				Destroy(this.transform.Find("price").gameObject);
			}
			//武器防具別テキスト
			if(itemdata.id.Substring(0,2)=="10"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("rodtext0",gmscript.systemData.language),
                    DataBaseText.getText("rodtext1",gmscript.systemData.language),
                    DataBaseText.getText("rodtext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="11"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("hummertext0",gmscript.systemData.language),
                    DataBaseText.getText("hummertext1",gmscript.systemData.language),
                    DataBaseText.getText("hummertext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="12"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("axetext0",gmscript.systemData.language),
                    DataBaseText.getText("axetext1",gmscript.systemData.language),
                    DataBaseText.getText("axetext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="15"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("bowtext0",gmscript.systemData.language),
                    DataBaseText.getText("bowtext1",gmscript.systemData.language),
                    DataBaseText.getText("bowtext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="16"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("booktext0",gmscript.systemData.language),
                    DataBaseText.getText("booktext1",gmscript.systemData.language),
                    DataBaseText.getText("booktext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="20"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("armertext0",gmscript.systemData.language),
                    DataBaseText.getText("armertext1",gmscript.systemData.language),
                    DataBaseText.getText("armertext2",gmscript.systemData.language));
			}
			if(itemdata.id.Substring(0,2)=="30"){
                gmscript.setTextbox(textbox,
                    DataBaseText.getText("shieldtext0",gmscript.systemData.language),
                    DataBaseText.getText("shieldtext1",gmscript.systemData.language),
                    DataBaseText.getText("shieldtext2",gmscript.systemData.language));
			}
			//アイコン
			Texture2D wk_tex1=Resources.Load("Images/icon/item/"+itemdata.icon) as Texture2D;
			this.transform.Find("icon").GetComponent<GUITexture>().texture=wk_tex1;
			//アイテム名・テキスト
			if(itemdata.jg==0){
				this.transform.Find("name").GetComponent<GUIText>().text=itemdata.unknown[gmscript.systemData.language];
                this.transform.Find("text").GetComponent<GUIText>().text=DataBaseText.getText("mikantei",gmscript.systemData.language);
			}else{
				this.transform.Find("name").GetComponent<GUIText>().text=itemdata.getName(gmscript.systemData.language);
				this.transform.Find("text").GetComponent<GUIText>().text=itemdata.text[gmscript.systemData.language];
			}
			//E
			if(itemscript.itemdata.chara!="-1"){
				this.transform.Find("equip").GetComponent<GUIText>().text="E";
			}
			//経験値・写真
			float wk_exp1=0;
			if(itemdata.getNextExp()!=0){
				wk_exp1=(float)itemdata.exp/(float)itemdata.getNextExp();
			}
			Rect wk_rect1=this.transform.Find("exp_bar").GetComponent<GUITexture>().pixelInset;
			wk_rect1.width=(int)(40*wk_exp1*telretia.getScale());
			this.transform.Find("exp_bar").GetComponent<GUITexture>().pixelInset=wk_rect1;
			//写真（進化可能）
			if(itemdata.exp<itemdata.getNextExp()||itemdata.getNextExp()==0){
				this.transform.Find("exp_bar2").transform.gameObject.SetActive(false);
			}else{
				this.transform.Find("exp_bar2").transform.gameObject.SetActive(true);
			}
			//鑑定済アイテムテキスト
			if(itemdata.jg!=0){
				//装備情報
				int wk_eq1=-1;
				if(itemdata.hand==1){
					wk_eq1=2;
				}else{
					if(itemdata.eq==0){wk_eq1=0;}
					if(itemdata.eq==1){wk_eq1=1;}
					if(itemdata.eq==2){wk_eq1=3;}
					if(itemdata.eq==3){wk_eq1=4;}
				}
				if(wk_eq1==-1){
					this.transform.Find("equip_text").GetComponent<GUIText>().text=DataBaseText.getText("soubihuka",gmscript.systemData.language);
				}else if(itemdata.chara!="-1"){
					this.transform.Find("equip_text").GetComponent<GUIText>().text
					=gmscript.playerData.getCharDataId(itemdata.chara).name[0]
					+DataBaseText.getText("soubichu",gmscript.systemData.language);
				}else{
					this.transform.Find("equip_info").GetComponent<GUITexture>().texture
					=gmscript.iconequip[wk_eq1];
					this.transform.Find("equip_text").GetComponent<GUIText>().text=string.Empty;
					// Each team slot whose job is allowed by the item's job table gets a job icon,
					// drawn from the male set for sex 0 and the female set for sex 1. The panel
					// must have an "icon_equiper" child for each team index.
					for(int a=0; a<gmscript.playerData.teamData.Length; a++){
						if(gmscript.playerData.teamData[a]!=null){
							if(itemdata.job[gmscript.playerData.teamData[a].job]!=0){
								Texture[] wk_icon1=null;
								if(gmscript.playerData.teamData[a].sex==0){wk_icon1=gmscript.iconjob_m;}
								if(gmscript.playerData.teamData[a].sex==1){wk_icon1=gmscript.iconjob_f;}
								this.transform.Find("icon_equiper"+a).GetComponent<GUITexture>().texture
								=wk_icon1[gmscript.playerData.teamData[a].job];
							}
						}
					}
				}
				//属性+付与アイコン
				if(itemdata.atri>-1){
					this.transform.Find("icon_atri").GetComponent<GUITexture>().texture=gmscript.iconatri[itemdata.atri];
				}
				this.transform.Find("at").GetComponent<GUIText>().text=string.Empty+itemdata.getAt();
				this.transform.Find("df").GetComponent<GUIText>().text=string.Empty+itemdata.getDf();
				this.transform.Find("itl").GetComponent<GUIText>().text=string.Empty+itemdata.getItl();
				this.transform.Find("dex").GetComponent<GUIText>().text=string.Empty+itemdata.getTcn();
				this.transform.Find("spr").GetComponent<GUIText>().text=string.Empty+itemdata.getSpr();
				// getResist1 is read at indices 1 to 4 and getResist2 at indices 0 to 4, each into
				// its own label.
				this.transform.Find("fire").GetComponent<GUIText>().text=string.Empty+itemdata.getResist1(1);
				this.transform.Find("ice").GetComponent<GUIText>().text=string.Empty+itemdata.getResist1(2);
				this.transform.Find("energy").GetComponent<GUIText>().text=string.Empty+itemdata.getResist1(3);
				this.transform.Find("poison").GetComponent<GUIText>().text=string.Empty+itemdata.getResist1(4);
				this.transform.Find("wing").GetComponent<GUIText>().text=string.Empty+itemdata.getResist2(0);
				this.transform.Find("sleep").GetComponent<GUIText>().text=string.Empty+itemdata.getResist2(1);
				this.transform.Find("mahi").GetComponent<GUIText>().text=string.Empty+itemdata.getResist2(2);
				this.transform.Find("confuse").GetComponent<GUIText>().text=string.Empty+itemdata.getResist2(3);
				this.transform.Find("vision").GetComponent<GUIText>().text=string.Empty+itemdata.getResist2(4);
				//宝玉情報
				for(int a=0; a<itemdata.modify.Length; a++){
					if(itemdata.modify[a]!=null){
						if(this.transform.Find("icon_modify"+a)!=null){
							Texture2D wk_tex2=Resources.Load("Images/icon/item/"+DataBase.getItemDataId(itemdata.modify[a]).icon) as Texture2D;
							this.transform.Find("icon_modify"+a).GetComponent<GUITexture>().texture=wk_tex2;
						}
						if(this.transform.Find("modify_name"+a)!=null){
							this.transform.Find("modify_name"+a).GetComponent<GUIText>().text
							=DataBase.getItemDataId(itemdata.modify[a]).getName(gmscript.systemData.language);
						}
					}else{
						if(this.transform.Find("icon_modify"+a)!=null){
							this.transform.Find("icon_modify"+a).GetComponent<GUITexture>().texture=null;
						}
						if(this.transform.Find("modify_name"+a)!=null){
							this.transform.Find("modify_name"+a).GetComponent<GUIText>().text=string.Empty;
						}
					}
				}
			}
		}
    }
    void Update(){
        // Actions run only on a touch while gmScript allows commands. The object's own name picks
        // the one branch that a button instance runs.
        if(telretia.getTouchDown(this.gameObject)&&gmscript.isCommand){
			//Button-Use
			if(this.gameObject.name=="button_use"){
				// Using an item is handed to selectItem with the selected item, the selected
				// character and the panel object.
				gmscript.selectItem(gmscript.selectitemid,gmscript.selectcharid,this.gameObject.transform.parent.gameObject);
			}
			//Button-Buy
			if(this.gameObject.name=="button_buy"){
			    int wk_price1=itemscript.itemdata.price;
			    // With isfree set, the price becomes 0, so the money check always passes and no
			    // money is taken.
			    if(gmscript.isfree){wk_price1=0;}
			    //お金到達性チェック
			    if(wk_price1>gmscript.playerData.getMoney()){
                    gmscript.playSe("ng");
                    gmscript.setTextbox(null,
                        DataBaseText.getText("okanegatarinai",gmscript.systemData.language),
                        string.Empty,string.Empty);
                    return;
			    }
                //アイテム所持チェック
                if(gmscript.playerData.getItemNum()+4>=gmscript.playerData.itemData.Length){
                    gmscript.playSe("ng");
                    gmscript.setTextbox(null,
                        DataBaseText.getText("nimotsumotenai",gmscript.systemData.language),
                        string.Empty,string.Empty);
                    return;
                }
				gmscript.playSe("money");
			    gmscript.playerData.changeMoney(-1*wk_price1);
				gmscript.playerData.addItemData(itemscript.itemdata);
				gmscript.sortItemData(gmscript.playerData.itemData);
				// The first digit of the id is the item type. Buying a type from 1 to 4 advances
				// the tutorial from step 3 to 4 only.
				int wk_type=int.Parse(itemscript.itemdata.id.Substring(0,1));
				if(wk_type>0&&wk_type<5&&gmscript.playerData.tutorial==3){
					gmscript.playerData.tutorial=4;
				}
				//一つ前に戻る
				gmscript.backWinstr();
				Object.Instantiate(gmscript.menuList);
				Destroy(this.gameObject.transform.parent.gameObject);
			}
			//Button-Sell
			if(this.gameObject.name=="button_sell"){
				//装備中チェック
				if(itemscript.itemdata.chara!="-1"){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
	                    DataBaseText.getText("soubiurenai",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
				gmscript.playSe("money");
				// The player receives half the price by integer division and the item is deleted
				// by its bag index. The list is re-sorted before returning to it.
				gmscript.playerData.changeMoney(itemscript.itemdata.price/2);
				gmscript.playerData.delItemData(itemscript.itemdata.bag);
				gmscript.sortItemData(gmscript.playerData.itemData);
                //一つ前に戻る
                gmscript.backWinstr();
                Object.Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
			}
			//Button-Equip
			if(this.gameObject.name=="button_equip"){
                gmscript.playSe("equip");
			    //装備処理
                CharData wk_chardata1=gmscript.playerData.getCharDataId(gmscript.selectcharid);
                wk_chardata1.setArm(itemscript.itemdata);
                //テキスト文変更
                GameObject.Find("MenuItem(Clone)").transform.Find("equip").GetComponent<GUIText>().text="E";
                GameObject.Find("MenuItem(Clone)").transform.Find("equip_text").GetComponent<GUIText>().text
                = gmscript.playerData.getCharDataId(itemscript.itemdata.chara).name[0]
                +DataBaseText.getText("soubichu",gmscript.systemData.language);
                //アイコン変更
                GameObject.Find("MenuItem(Clone)").transform.Find("equip_info").GetComponent<GUITexture>().texture=null;
                for(int a=0; a<gmscript.playerData.teamData.Length; a++){
                    GameObject.Find("MenuItem(Clone)").transform.Find("icon_equiper"+a).GetComponent<GUITexture>().texture=null;
                }
				// Equipping moves the tutorial from step 4 to 5 only. The panel stays open after
				// equipping.
				if(gmscript.playerData.tutorial==4){gmscript.playerData.tutorial=5;}
			}
			//Button-Modify
			if(this.gameObject.name=="button_modify"){
				//装備枠チェック
				bool flag1a=false;
				// Only gem slots 0 to 8 are checked. The modify is refused when none of those nine
				// is empty.
				for(int a=0; a<9; a++){
					if(itemscript.itemdata.modify[a]==null){
						flag1a=true;
						break;
					}
				}
				if(!flag1a){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
						DataBaseText.getText("kaizouakinashi",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
				//宝玉所持チェック
				bool flag1b=false;
				// At least one owned item with jg 1 must have its craft flag set for this item's
				// kind. Kind comes from the item value, 0 to 3, which indexes craft directly.
				for(int a=0; a<gmscript.playerData.itemData.Length; a++){
					if(gmscript.playerData.itemData[a]!=null&&gmscript.playerData.itemData[a].jg==1){
						if((itemscript.itemdata.item==0&&gmscript.playerData.itemData[a].craft[0]==1)
						||(itemscript.itemdata.item==1&&gmscript.playerData.itemData[a].craft[1]==1)
						||(itemscript.itemdata.item==2&&gmscript.playerData.itemData[a].craft[2]==1)
						||(itemscript.itemdata.item==3&&gmscript.playerData.itemData[a].craft[3]==1)){
							flag1b=true;
						}
					}
				}
				//宝玉所持チェック
				if(!flag1b){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
						DataBaseText.getText("hougyokunai",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
                gmscript.playSe("touch");
                // The "Smo" code is pushed and paging resets to the first page before the list
                // opens. The panel is then destroyed.
                gmscript.windowMode+="Smo";
                gmscript.pagemax=0;
                gmscript.page=0;
                Object.Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
			}
			//Button-Remove
			if(this.gameObject.name=="button_remove"){
				gmscript.playSe("touch");
				// Removal skips all checks. It pushes "Sro", sets category "4" and resets paging
				// before opening the list.
				gmscript.windowMode+="Sro";
				gmscript.category="4";
				gmscript.pagemax=0;
				gmscript.page=0;
                Object.Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
			}
			//Button-Extract
			if(this.gameObject.name=="button_extract"){
				// Extract and dump look the item up again by selectitemid in the player's data
				// instead of using the panel's copy.
				ItemData wk_itemdata1=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				//装備中チェック
				if(wk_itemdata1.chara!="-1"){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
	                    DataBaseText.getText("soubitoridasanai",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
				//宝玉なしチェック
				bool flag1a=false;
				// All modify slots are scanned. A single filled slot is enough to allow
				// extraction.
				for(int a=0; a<wk_itemdata1.modify.Length; a++){
					if(wk_itemdata1.modify[a]!=null){flag1a=true;}
				}
				if(!flag1a){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
						DataBaseText.getText("hougyokunashi",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
                gmscript.playSe("touch");
				gmscript.windowMode+="Seo";
				gmscript.pagemax=0;
				gmscript.page=0;
                Object.Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
			}
			//Button-Dump
			if(this.gameObject.name=="button_dump"){
				ItemData wk_itemdata1=gmscript.playerData.getItemDataId(gmscript.selectitemid);
				//装備中チェック
				if(wk_itemdata1.chara!="-1"){
					gmscript.playSe("ng");
					gmscript.setTextbox(null,
	                    DataBaseText.getText("soubisutenai",gmscript.systemData.language),
						string.Empty,string.Empty);
					return;
				}
				gmscript.playSe("dump");
				// Dumping deletes the item by bag index and re-sorts the list. Then it pops the
				// panel's mode code and resets paging, so the rebuilt list starts at the first
				// page.
				gmscript.playerData.delItemData(wk_itemdata1.bag);
				gmscript.sortItemData(gmscript.playerData.itemData);
                //一つ前に戻る
                gmscript.backWinstr();
				gmscript.pagemax=0;
				gmscript.page=0;
                Object.Instantiate(gmscript.menuList);
                Destroy(this.gameObject.transform.parent.gameObject);
			}
        }
    }
}
