/*
 * Plays music and sound effects by spawning prefab objects and giving their AudioSource a clip
 * loaded from Resources under Sounds/bgm or Sounds/se. Only one music object is kept, in bgmobj,
 * and each new track destroys and replaces it; effect objects are not tracked here.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	GameObject bgmobj;
	public GameObject bgmprefab;
	public GameObject seprefab;

	private void Start ()
	{

	}
	
	private void Update ()
	{
	}
	
	public void playBGM (string bgmname,bool isloop)
	{
		AudioClip clip = Resources.Load<AudioClip> ("Sounds/bgm/" + bgmname);

		Destroy(bgmobj);

		bgmobj = Instantiate(bgmprefab);
		// A true sound flag in the gmScript on this same object mutes the new source.
		if(GetComponent<gmScript>().systemData.sound) {
			bgmobj.GetComponent<AudioSource>().mute = true;
		}

		bgmobj.GetComponent<AudioSource>().clip = clip;
		bgmobj.GetComponent<AudioSource>().loop = isloop;
		bgmobj.GetComponent<AudioSource>().Play();
	}

	public void stopBGM ()
	{
		Destroy(bgmobj);
	}

	public void playSE (string sename)
	{
		GameObject.Find("GameManager").GetComponent<gmScript>().DebugLog("SE:"+sename);

		AudioClip clip = Resources.Load<AudioClip> ("Sounds/se/" + sename);
		
		GameObject obj = Instantiate(seprefab);
		if(GetComponent<gmScript>().systemData.sound) {
			obj.GetComponent<AudioSource>().mute = true;
		}
		obj.GetComponent<AudioSource>().clip = clip;
		obj.GetComponent<AudioSource>().loop = false;
		obj.GetComponent<AudioSource>().Play();
	}

}
