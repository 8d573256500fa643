/*
 * Draws an IMGUI text field for the character name over the letterboxed game area and writes each
 * edit straight into gmscript.charname.
 */
using UnityEngine;

public class textboxScript : MonoBehaviour
{
	telretia2DScript telretia;
	gmScript gmscript;
	UnityEngine.GUIStyle style;
	Rect rect1;
	string text;

	// Use this for initialization
	void Start ()
	{
		telretia = GameObject.Find ("Main Camera").GetComponent<telretia2DScript> ();
		gmscript = GameObject.Find ("GameManager").GetComponent<gmScript> ();

		// Game coordinates (80,146) with size 160x20 are scaled and shifted by the margins
		// computed in telretia2DScript's Awake.
		rect1 = new Rect (80 * telretia.getScale () + telretia.spaceWidth, 146 * telretia.getScale () + telretia.spaceHeight, 160 * telretia.getScale (), 20 * telretia.getScale ());	
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI ()
	{
	
		style = new GUIStyle ();
		
		// The scale is cast to int before multiplying, so a scale of 2.25 gives font size 40 and a
		// scale below 1 gives 0.
		style.fontSize = 20 * (int)telretia.getScale ();
		style.normal.textColor = Color.black;

		// The field takes at most 12 characters, and any newline typed into it is stripped on the
		// next line.
		gmscript.charname = GUI.TextField (rect1, gmscript.charname, 12, style);

		gmscript.charname = gmscript.charname.Replace ("\n", string.Empty);
	}
 
}
