using UnityEngine;

/// <summary>
/// Needs a GUIText on the same object. Its colour is read in Start, after the creating code has
/// added and styled it.
/// </summary>
public class guiText : MonoBehaviour {
	
	public Color startingColor;
	
	private bool MouseOver;
	public string sceneName = "Lobby";
	
	void Start () {
		startingColor = guiText.color;
	}
	
	//if mouse is over change color fun to do within gui objects
	void OnMouseOver(){
		MouseOver = true;
	}
	
	//If mouse clicked, then go to the scene that is put in gui text
	void OnMouseDown(){
		Application.LoadLevel(sceneName);
	}
	
	// Update is called once per frame
	void Update () {
		// OnMouseOver sets the flag again each frame while the pointer is over the text, and
		// Update clears it. The colour therefore reverts once the pointer leaves.
		if (MouseOver){
			guiText.color = Color.magenta;
			MouseOver = false;
		}else{
			guiText.color = startingColor;
		}
	}
}
