/*
 * Scrolls a tall credits image upward over a full-screen background, then returns to the splash
 * screen.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public GUITexture background;
	public GUITexture credits;
	// Use this for initialization
	void Start () {
	background.pixelInset = new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
	credits.pixelInset = new Rect(-Screen.width/4,-Screen.height-Screen.width*3,Screen.width/2,Screen.width*3);
	}
	
	// Update is called once per frame
	void Update () {
		credits.guiTexture.transform.position = new Vector3(.5f,credits.guiTexture.transform.position.y + Time.deltaTime*.2f,0);
		// The y position grows by 0.2 viewport units per second, and once it passes 8 the splash
		// scene loads.
		if (credits.guiTexture.transform.position.y>8){
			Application.LoadLevel("Splash Screen");
		}
	}
}
