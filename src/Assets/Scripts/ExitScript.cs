using UnityEngine;

public class ExitScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Quits as soon as the scene holding this object starts.
		Application.Quit();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
