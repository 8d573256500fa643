using System;
using UnityEngine;

/*◇-----キャラデータ-----◇*/
// A party member, pet or enemy. A member's figures come from its job (DataBase.jobData), its
// level and what it wears; an enemy has job 0, whose entry is all zeros, so its own base
// fields carry it. A new member wears the bag's "nothing" items 0-3.
public class CharData {
	public string id;
	public string[] name;
	public string img;			//enemy image: last 3 chars
	public int job;
	public int sex;
	public int pos = -1;		//POS.FRONT / POS.BEHIND, -1 not in the team
	public int pet = -1;		//enemy "900"+pet, -1 none
	public string obj;			//scene object name, 9th char = team slot
	public int size;
	public int[] status = new int[26];	//1 down, 2 poison, 8 sleep, 9 paralysis
	public int hp;
	public int sp;
	public int lv = 1;
	public int charexp;			//exp toward the next level (an enemy: the exp it gives)
	public int money;			//an enemy: the money it gives
	public int defend;			//% of damage cut for the rest of the battle round (defend skills)
	public int[] joblv = {1,1,1,1,1,1,1,1,1,1,1,1,1};
	public int[] jobexp = new int[13];
	public string[] skill = new string[30];	//learned skill ids from index 1
	public string[] setskill = {"0000","0000","0000","0000","0000","0000"};
	public string[] eq = {"0","1","2","3"};	//bag ids by slot
	public int lvupinfo1;
	public int lvupinfo2;
	//own base figures (an enemy's; 0 for a member)
	public int mhp;
	public int msp;
	public int str;
	public int vit;
	public int itl;
	public int dex;
	public int spr;
	public int[] resist1 = new int[5];
	public int[] resist2 = new int[5];

	//HP・SP
	public int getHp(){ return hp; }
	public int getMaxHp(){ return mhp + DataBase.jobData[job].hp * lv; }
	public void setHp(int value){ hp = Math.Max(0, Math.Min(value, getMaxHp())); }
	public int getSp(){ return sp; }
	public int getMaxSp(){ return msp + DataBase.jobData[job].sp * lv; }
	public void setSp(int value){ sp = Math.Max(0, Math.Min(value, getMaxSp())); }

	//レベル (max 50)
	public int getLv(){ return lv; }
	public int getNextExp(){ return lv * 100; }
	//the inn raises the level as far as charexp allows; returns the levels gained
	public int upLevel(){
		int up = 0;
		while(lv < 50 && charexp >= getNextExp()){
			charexp -= getNextExp();
			lv++;
			up++;
		}
		return up;
	}

	//職業レベル (max 50)
	public int getJobLv(){ return joblv[job]; }
	public int getNextJobExp(){ return joblv[job] * 50; }
	//the same for the job level; reaching job level n teaches jobData skill[n-2].
	//Returns 0 none, 1 raised, 2 raised and a skill learned (MenuList shows "getnewskill" above 1)
	public int upJobLevel(){
		int up = 0;
		string[] learn = DataBase.jobData[job].skill;
		while(joblv[job] < 50 && jobexp[job] >= getNextJobExp()){
			jobexp[job] -= getNextJobExp();
			joblv[job]++;
			if(up == 0) up = 1;
			if(joblv[job] - 2 < learn.Length){
				skill[Array.IndexOf(skill, null, 1)] = learn[joblv[job] - 2];
				up = 2;
			}
		}
		return up;
	}

	//能力値: own + job base + level, and what it wears
	public int getStr(){ return str + DataBase.jobData[job].str + lv; }
	public int getVit(){ return vit + DataBase.jobData[job].vit + lv; }
	public int getItl(){
		int n = itl + DataBase.jobData[job].itl + lv;
		foreach(ItemData item in getEquip()) n += item.getItl();
		return n;
	}
	public int getDex(){
		int n = dex + DataBase.jobData[job].dex + lv;
		foreach(ItemData item in getEquip()) n += item.getTcn();
		return n;
	}
	public int getSpr(){
		int n = spr + DataBase.jobData[job].spr + lv;
		foreach(ItemData item in getEquip()) n += item.getSpr();
		return n;
	}
	public int getAt(){
		int n = getStr();
		foreach(ItemData item in getEquip()) n += item.getAt();
		return n;
	}
	public int getDf(){
		int n = getVit();
		foreach(ItemData item in getEquip()) n += item.getDf();
		return n;
	}
	public int getResist1(int i){
		int n = resist1[i];
		foreach(ItemData item in getEquip()) n += item.getResist1(i);
		return n;
	}
	public int getResist2(int i){
		int n = resist2[i];
		foreach(ItemData item in getEquip()) n += item.getResist2(i);
		return n;
	}

	public int getStatus(int i){ return status[i]; }

	public int getPetLv(){ return pet == -1 ? 0 : lv; }

	//装備: into the item's slot, freeing what was there. A two-handed item frees the other hand,
	//and a hand item frees a two-handed one. The "nothing" items (bag 0-3) are never marked worn,
	//so that every character can pick them.
	public void setArm(ItemData item){
		PlayerData player = getPlayer();
		int other = 1 - item.eq;
		if(item.eq < 2 && int.Parse(item.bag) > 3 && (item.hand == 1 || player.getItemDataId(eq[other]).hand == 1)){
			player.getItemDataId(eq[other]).chara = "-1";
			eq[other] = "" + other;
		}
		player.getItemDataId(eq[item.eq]).chara = "-1";
		eq[item.eq] = item.bag;
		if(int.Parse(item.bag) > 3) item.chara = id;
	}

	//全部外す
	public void disArm(){
		PlayerData player = getPlayer();
		for(int i = 0;i < eq.Length;i++){
			player.getItemDataId(eq[i]).chara = "-1";
			eq[i] = "" + i;
		}
	}

	private ItemData[] getEquip(){
		PlayerData player = getPlayer();
		ItemData[] items = new ItemData[eq.Length];
		for(int i = 0;i < eq.Length;i++) items[i] = player.getItemDataId(eq[i]);
		return items;
	}

	private PlayerData getPlayer(){
		return GameObject.Find("GameManager").GetComponent<gmScript>().playerData;
	}
}
