/*
 * Fits a fixed game resolution onto any screen by shrinking this camera's viewport to a centered
 * area with the game's aspect ratio. It records the pixel scale factor and the width of the side
 * or top margin. A hidden camera clears the whole screen to black behind it, so the margins stay
 * black. GUITexture and GUIText objects are scaled by setScaling and hit-tested by getTouchUp and
 * getTouchDown using that factor and margin.
 */
using UnityEngine;

public class telretia2DScript : MonoBehaviour
{
	public float gameWidth;
	public float gameHeight;
	public float spaceWidth;
	public float spaceHeight;
	float scaling = 1;

	private static Camera _backgroundCamera = null;
	
	void Awake()
	{
		Camera thisCam = gameObject.GetComponent<Camera> ();
		
		// Example: a 320x480 game on a 1920x1080 screen gives 1.5 against 0.5625. That takes the
		// first branch with p 0.375, so the viewport is 0.375 wide starting at 0.3125. The scaling
		// is 1080/480 = 2.25, and spaceWidth is 600 pixels on each side.
		float windowaspect = gameHeight / gameWidth;
		float scaleheight = (float)Screen.height / (float)Screen.width;
		if (windowaspect > scaleheight) {
			float p = scaleheight / windowaspect;
			thisCam.rect = new Rect ((1.0f - p) / 2.0f, 0, p, 1);
			scaling = (float)Screen.height / gameHeight;
			// Only one of spaceWidth and spaceHeight is set; the other keeps its Inspector value.
			spaceWidth = Screen.width * (1.0f - p) / 2.0f;
		} else {
			float p = windowaspect / scaleheight;
			thisCam.rect = new Rect (0, (1.0f - p) / 2.0f, 1, p);
			scaling = (float)Screen.width / gameWidth;
			spaceHeight = Screen.height * (1.0f - p) / 2.0f;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		CreateBackgroundCamera ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void CreateBackgroundCamera ()
	{
		// The camera is static, so only the first instance creates it, and HideAndDontSave keeps
		// it hidden and outside scene saving.
		if (_backgroundCamera != null)
			return;
		
		var cameraObject = new GameObject ("Background Color Camera");
		_backgroundCamera = cameraObject.AddComponent<Camera> ();
		// Depth -99 renders it before the game camera; a culling mask of 0 draws no objects, so it
		// only clears the screen to black.
		_backgroundCamera.depth = -99;
		_backgroundCamera.fieldOfView = 1;
		_backgroundCamera.farClipPlane = 1.1f;
		_backgroundCamera.nearClipPlane = 1;
		_backgroundCamera.cullingMask = 0;
		_backgroundCamera.depthTextureMode = DepthTextureMode.None;
		_backgroundCamera.backgroundColor = Color.black;
		_backgroundCamera.renderingPath = RenderingPath.Forward;
		_backgroundCamera.clearFlags = CameraClearFlags.SolidColor;
		_backgroundCamera.useOcclusionCulling = false;
		cameraObject.hideFlags = HideFlags.HideAndDontSave;
	}
	
	/// <summary>
	/// Scales GUITexture insets and GUIText offsets and font size by the factor. The font size is
	/// truncated, so 9 at 2.25 becomes 20; each call multiplies again, so an object should be
	/// scaled once.
	/// </summary>
	public void setScaling (GameObject obj)
	{
		if (obj.GetComponent<GUITexture> () != null) {
			Rect inset = obj.transform.GetComponent<GUITexture> ().pixelInset; 
			inset.x *= scaling;
			inset.y *= scaling;
			inset.width *= scaling;
			inset.height *= scaling;
			obj.transform.GetComponent<GUITexture> ().pixelInset = inset;
		}	
		if (obj.GetComponent<GUIText> () != null) {
			Vector2 offset = obj.transform.GetComponent<GUIText> ().pixelOffset;
			offset.x *= scaling;
			offset.y *= scaling;
			obj.transform.GetComponent<GUIText> ().pixelOffset = offset;
			float fs = obj.transform.GetComponent<GUIText> ().fontSize;
			fs *= scaling;
			obj.transform.GetComponent<GUIText> ().fontSize = (int)fs;
		}
	}

	public float getScale ()
	{
		return scaling;
	}

	public bool getTouchUp (GameObject obj)
	{
		bool f = false;

		if (Input.GetMouseButtonUp (0)) {
			if (obj.GetComponent<GUITexture> () != null) {
				Rect inset = obj.transform.GetComponent<GUITexture> ().pixelInset;
				// The margin is subtracted so the mouse position lines up with the scaled inset.
				// The bounds are strict, so a press on the edge misses, and objects without a
				// GUITexture always return false.
				if (Input.mousePosition.x - spaceWidth > inset.x && Input.mousePosition.x - spaceWidth < inset.x + inset.width && Input.mousePosition.y - spaceHeight > inset.y && Input.mousePosition.y - spaceHeight < inset.y + inset.height) {
					f = true;
				}
			}
		}
	
		return	f;
	}
	
	public bool getTouchDown (GameObject obj)
	{
		bool f = false;
		
		if (Input.GetMouseButtonDown (0)) {
			if (obj.GetComponent<GUITexture> () != null) {
				Rect inset = obj.transform.GetComponent<GUITexture> ().pixelInset;
				if (Input.mousePosition.x - spaceWidth > inset.x && Input.mousePosition.x - spaceWidth < inset.x + inset.width && Input.mousePosition.y - spaceHeight > inset.y && Input.mousePosition.y - spaceHeight < inset.y + inset.height) {
					f = true;
				}
			}
		}
		
		return	f;
	}
}
