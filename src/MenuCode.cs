/*
 * Runs a keypad window. The ten digit buttons each append their digit to codestr and check it, and
 * when the whole string equals one fixed sequence the debug menu replaces this window. Cancel
 * steps back and rebuilds the battle menu if a battle is on screen, otherwise the settings menu.
 */
using UnityEngine;

public class MenuCode : MonoBehaviour{
	
	private gmScript gmscript;

	void Start(){
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript>();
	}

	void Update(){
		
	}

	void button0(){
		codestr += "0";
		checkCode ();
	}

	void button1(){
		codestr += "1";
		checkCode ();
	}

	void button2(){
		codestr += "2";
		checkCode ();
	}

	void button3(){
		codestr += "3";
		checkCode ();
	}

	void button4(){
		codestr += "4";
		checkCode ();
	}

	void button5(){
		codestr += "5";
		checkCode ();
	}

	void button6(){
		codestr += "6";
		checkCode ();
	}

	void button7(){
		codestr += "7";
		checkCode ();
	}

	void button8(){
		codestr += "8";
		checkCode ();
	}

	void button9(){
		codestr += "9";
		checkCode ();
	}

	void cancel(){
		gmscript.playSe("touch");
		gmscript.backWinstr ();
		if(GameObject.Find("Battle(Clone)")){
			Instantiate(gmscript.menuBattle[gmscript.systemData.buttontype]);
		}else{
			Instantiate(gmscript.menuSetting);
		}
		Destroy(this.gameObject);
	}

	#region Code Check

	private string codestr = "";
	/// <summary>
	/// Compares the whole accumulated string. Every press that does not complete the match only
	/// plays the touch sound.
	/// </summary>
	private void checkCode(){
		if(codestr == "0123456789"){
			gmscript.playSe("cancel");
			Instantiate(gmscript.menuDebug);
			Destroy(this.gameObject);
		}else{
			gmscript.playSe("touch");
		}
	}

	#endregion

}
