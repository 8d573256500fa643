/*◇-----プレイヤーデータ-----◇*/
// The save. Bag slots 0-3 hold the four "nothing" items (bag "0"-"3", one a slot) that a
// character's eq[] points at while a slot is empty; the bag lists start at 4.
public class PlayerData {
	public CharData[] teamData;
	public CharData[] charData;
	public CharData[] petData;
	public CharData[] enemyData;
	public ItemData[] itemData;
	public ItemData[] kinkoData;
	public ItemData[] eventitemData;
	public ChestData[] fixChest;
	public ChestData[] dungeonChest;
	public AutoMapData[] automap;
	public AutoMapData[] automap_onetime;
	public AutoMapData[] automap_mark;
	public IjigenMapData[] ijigenautomap;
	public IjigenMapData[] ijigenautomap_mark;
	public int[] placeData;		//dungeon (-1 town), floor, row, col
	public int[] eventflg;
	public int tutorial;
	public int escapenum;
	public bool karigoya;
	public int upChestrate;
	public int upDroprate;
	public int downEncount;
	public int money;

	//お金 (0..99999999); the stored value is returned as it is, so an old save's negative money can be repaired
	public int getMoney(){
		return money;
	}
	public void setMoney(int value){
		money = System.Math.Max(0, System.Math.Min(value, 99999999));
	}
	public void changeMoney(int value){
		setMoney(money + value);
	}

	//a copy into the first free bag slot; its bag id is the lowest from 4 that neither the bag nor
	//storage uses, so ids stay unique while items move between them and the arrays are packed
	public void addItemData(ItemData item){
		//an event item (kind 7) goes among the event items, which the event-item list reads
		if(item.item == 7){
			eventitemData[System.Array.IndexOf(eventitemData, null)] = item.getClone();
			return;
		}
		int n = 4;
		while(getItemDataId("" + n) != null || getKinkoDataId("" + n) != null) n++;
		for(int i = 4;i < itemData.Length;i++){
			if(itemData[i] == null){
				itemData[i] = item.getClone();
				itemData[i].bag = "" + n;
				return;
			}
		}
	}
	public void delItemData(string bag){
		for(int i = 0;i < itemData.Length;i++){
			if(itemData[i] != null && itemData[i].bag == bag) itemData[i] = null;
		}
	}
	public void delKinkoData(string bag){
		for(int i = 0;i < kinkoData.Length;i++){
			if(kinkoData[i] != null && kinkoData[i].bag == bag) kinkoData[i] = null;
		}
	}

	public ItemData getItemDataId(string bag){
		foreach(ItemData item in itemData) if(item != null && item.bag == bag) return item;
		return null;
	}
	public ItemData getKinkoDataId(string bag){
		foreach(ItemData item in kinkoData) if(item != null && item.bag == bag) return item;
		return null;
	}
	public CharData getCharDataId(string id){
		foreach(CharData chara in charData) if(chara != null && chara.id == id) return chara;
		return null;
	}

	//持ち物の数 (not the "nothing" items)
	public int getItemNum(){
		int n = 0;
		for(int i = 4;i < itemData.Length;i++) if(itemData[i] != null) n++;
		return n;
	}
	//持てる数: ten for each team member
	public int getTeamItemRemitNum(){
		int n = 0;
		foreach(CharData chara in teamData) if(chara != null) n += 10;
		return n;
	}
}
