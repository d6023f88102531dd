/*
 * Shows tutorial pictures over a full-screen background, stepping forward on Space up to the
 * fourth picture and going back to the splash screen on Escape.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public Texture2D[] tutorialpictures;
	int index;
	int check;
	public Texture2D back;
	public GUIStyle gstyle1;
	// Use this for initialization
	void Start () {
		gstyle1.fontSize = Screen.width/30;
	}
	void OnGUI(){
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),back);
		if(Input.GetKeyDown(KeyCode.Space)){
			check = check+1;
			// Each OnGUI call in the key-down frame counts, and only every third count advances.
			if(check%3==0){
				if(index<3){
					index = index +1;
				}				
			}
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("Splash Screen");
		}
		GUI.Label(new Rect(10,10,100,100),"Next: SPACE\nExit: ESC",gstyle1);
		GUI.DrawTexture( new Rect(Screen.width/4,0,Screen.width/2,Screen.height),tutorialpictures[index]);
	
	}
	// Update is called once per frame
	void Update () {
	
	}
}
