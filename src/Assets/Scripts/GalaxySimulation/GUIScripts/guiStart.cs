using UnityEngine;

public class guiStart : MonoBehaviour {
	public bool isClicked;
	
	private bool MouseOver;
	
	// Use this for initialization
	void Start () {
		// Only ever set true in this class, so it stays true after the first click.
		isClicked = false;
	}
	
	void OnMouseOver() {
		MouseOver = true;	
	}
	
	void OnMouseDown() {
		isClicked = true;	
	}
	
	// Update is called once per frame
	void Update () {
		// OnMouseOver fires every frame while hovered, so the flag is cleared after use and the
		// text reverts once hovering stops.
		if (MouseOver) {
			guiText.color = Color.magenta;
			MouseOver = false;
		}
		else {
			guiText.color = Color.white;
		}
	}
}
