/*
 * Draws a draggable window whose slider sets shipAmount between 0 and 100, shown truncated as a
 * percentage.
 */
using UnityEngine;

public class UserInterface : MonoBehaviour {
	
	
	public float shipAmount;
	
	private Rect shipSender = new Rect(10, 10, 250, 75);
	
	private void OnGUI() 
	{
		// Storing the returned rect keeps the window where it was dragged.
		shipSender = GUI.Window (0, shipSender, DoMyWindow, "Ship Quantity to Send");
	}
	
	
	private void DoMyWindow (int windowID)
 	{
		GUI.color = Color.red;
		GUI.backgroundColor = Color.white;
		
		shipAmount = GUI.HorizontalSlider(new Rect(25, 30, 200, 20), shipAmount, 0, 100);
		GUI.TextField(new Rect(25, 45, 32, 20), ((int)shipAmount).ToString() + "%");
		GUI.DragWindow();
 	}
	
}
