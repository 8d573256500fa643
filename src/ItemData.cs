using System;

/*◇-----アイテムデータ-----◇*/
// A catalogue record (DataBase.itemData) or a copy of one in the bag, storage or a chest.
public class ItemData {
	public string id;			//first digit: 0 nothing, 1 weapon, 2 armour, 3 shield, 4 accessory, 5 tool/money, 6 gem, 7 event
	public string bag;			//bag slot id
	public string icon;
	public int jg = 1;			//0 unappraised
	public string[] name;
	public string[] unknown;	//name while unappraised
	public string[] text;
	public string chara = "-1";	//wearer's CharData.id
	public int exp;
	public int hand;			//1 two-handed
	public int eq;				//slot 0 weapon, 1 shield, 2 armour, 3 accessory, 4 not equippable
	public int[] job = new int[13];	//by job, not 0 = may equip
	public int atri = -1;		//element 0-4; -1 none, and no element gem fits
	public int at;
	public int df;
	public int itl;
	public int tcn;
	public int spr;
	public int[] resist1 = new int[5];
	public int[] resist2 = new int[5];
	public string[] modify = new string[9];	//gem ids
	public int price;
	public int item;			//kind: 0-3 as eq, 4 tool, 5 gem, 6 money, 7 event
	public int[] craft = new int[4];	//gem: 1 = fits kind i
	public int sell;			//not 0 = in the shop
	public int eve = -1;		//eventflg index the shop needs
	public int quality;
	public string askill = "0000";	//skill when used, or attacking with it

	//名前 "Sword+3"
	public string getName(int lang){
		if(quality > 0) return name[lang] + "+" + quality;
		return name[lang];
	}

	//品質は攻撃力か防御力に、宝玉はそれぞれの値を足す
	public int getAt(){
		int n = at + (at > 0 ? quality : 0);
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).at;
		return n;
	}
	public int getDf(){
		int n = df + (df > 0 ? quality : 0);
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).df;
		return n;
	}
	public int getItl(){
		int n = itl;
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).itl;
		return n;
	}
	public int getTcn(){
		int n = tcn;
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).tcn;
		return n;
	}
	public int getSpr(){
		int n = spr;
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).spr;
		return n;
	}
	public int getResist1(int i){
		int n = resist1[i];
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).resist1[i];
		return n;
	}
	public int getResist2(int i){
		int n = resist2[i];
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).resist2[i];
		return n;
	}

	//equipment grows to the next quality at this exp; 0 = no bar
	public int getNextExp(){
		return eq < 4 ? (quality + 1) * 100 : 0;
	}

	public ItemData getClone(){
		ItemData copy = (ItemData)MemberwiseClone();
		copy.modify = (string[])modify.Clone();
		return copy;
	}

	//宝玉をはめる: first free slot; an element gem gives its element
	public void modifyItem(ItemData gem){
		modify[Array.IndexOf(modify, null)] = gem.id;
		if(gem.atri != -1) atri = gem.atri;
	}
	//宝玉を外す
	public void removeItem(string id){
		modify[Array.IndexOf(modify, id)] = null;
		if(DataBase.getItemDataId(id).atri != -1) atri = 0;
	}

	//the gem's price once for every gem already set, plus once
	public int getModifyCost(ItemData gem){
		int n = 1;
		foreach(string g in modify) if(g != null) n++;
		return gem.price * n;
	}
	public int getRemoveCost(ItemData gem){
		return gem.price / 2;
	}
	//moving every gem onto target: half their prices and a tenth of the target's
	public int getExtractCost(ItemData target){
		int n = target.price / 10;
		foreach(string g in modify) if(g != null) n += DataBase.getItemDataId(g).price / 2;
		return n;
	}
}
