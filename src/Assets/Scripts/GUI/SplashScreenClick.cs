using UnityEngine;

/// <summary>
/// Title menu. Each entry carries a guiText component that loads its scene when clicked, except
/// Exit, which quits the application.
/// </summary>
public class SplashScreenClick : MonoBehaviour {
	public GUITexture background;
	public Font coolFont;
	public Font titleFont;

	public GUITexture GameLogo;
	
	GameObject Exit;
	//title sizing
	int titleSize = Screen.height/3;
	float titleOffset = Screen.height*.66f;
	
	/// <summary>
	/// Menu entries are stacked optSize apart, from optOffset+2*optSize down to
	/// optOffset-2*optSize. At a height of 1080, optSize is 83 and optOffset is 237.6.
	/// </summary>
	int optSize = Screen.height/13;
	float optOffset = Screen.height*.22f;
	
	void Start() {
		//downsize guiTexture to scale
		background.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
		
		//pixelInset=new Rect(offset from center Horizontal,offset from center vertical ,width,height);
		//set logo resolution
		GameLogo.pixelInset = new Rect(Screen.width/2 - Screen.height*.6f,Screen.height/8,Screen.height*1.2f,Screen.height*1.2f);
		
		GameObject singlePlayer = new GameObject("Single Player");
		singlePlayer.AddComponent<guiText>(); //attaching class "guiText" to GameObject
		singlePlayer.GetComponent<guiText>().sceneName = "Lobby"; //assigning GameObject an attribute
		StyleGUI(singlePlayer,"Single Player",new Vector2(Screen.width/2, optOffset+optSize*2 ),coolFont, optSize);
		
		GameObject multiPlayer = new GameObject("Multi Player");
		multiPlayer.AddComponent<guiText>();
		multiPlayer.GetComponent<guiText>().sceneName = "MultiplayerLobby";
		StyleGUI(multiPlayer,"Multi Player",new Vector2(Screen.width/2, optOffset+optSize ),coolFont, optSize);
		
		GameObject howTo = new GameObject("How To Play");
		howTo.AddComponent<guiText>();
		howTo.GetComponent<guiText>().sceneName = "HowToPlay";
		StyleGUI(howTo,"How To Play",new Vector2(Screen.width/2, optOffset  ),coolFont, optSize);
		//Look, another instance of a new GameObject with playable features using GUIText and guiText
		
		GameObject Credits = new GameObject("Credits");
		Credits.AddComponent<guiText>();
		Credits.GetComponent<guiText>().sceneName = "CreditsScene";
		StyleGUI(Credits,"Credits",new Vector2(Screen.width/2, optOffset -optSize ),coolFont, optSize);
		
		//regular trigger to quit just using guiStart
		Exit = new GameObject("Exit");
		Exit.AddComponent(typeof(GUIText));
		Exit.AddComponent<guiStart>();
		StyleGUI(Exit,"Exit",new Vector2(Screen.width/2, optOffset -2*optSize ),coolFont, optSize);
		
	}
	
	//guiStart attached to Qute
	void OnGUI(){
		if (Exit.GetComponent<guiStart>().isClicked){
			// Has no effect when running inside the Unity editor.
			Application.Quit();
		}
	}
	
	//Styling GUIText
	void StyleGUI(GameObject textObject,string textValue, Vector2 pos, Font fontType, int size){
		if (textObject.GetComponent(typeof(GUIText)) == null){
			textObject.AddComponent(typeof(GUIText)); //Adding the text component to the gameObject
		}
		textObject.guiText.anchor = TextAnchor.MiddleCenter; // start the text at mid screen
		textObject.guiText.text = textValue; //assigning the initial text to the game object
		textObject.guiText.pixelOffset = pos; //setting the position of the text
		textObject.guiText.font = fontType; //changing the font type
		textObject.guiText.fontSize = size; //changing the size of the text
	}
}
