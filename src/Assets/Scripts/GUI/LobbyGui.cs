/*
 * Builds the lobby screen where players set up a game and writes each choice into the MapSettings
 * singleton for the next scene. Start creates the fixed screen labels and the colored player rows
 * once, as GUIText and GUITexture objects. OnGUI then draws, every frame, the immediate-mode
 * controls over them: the planet count, the map area dropdown, the tool tip toggle, the per-player
 * race arrows and the add/remove buttons. GUIText offsets count up from the bottom of the screen,
 * while GUI rects count down from the top, so many rects are written as Screen.height minus a
 * label's height. The PlayerOption array and the infoChange flags connect the two passes: OnGUI
 * sets a flag, and the labels are restyled on a later pass.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class LobbyGui : MonoBehaviour {
		public GUITexture background;
		public Font coolFont;
		public Texture2D textFieldBackground;
		public Texture2D textFieldHover;
		public Texture2D dropDownBackground;
		public Texture2D dropDownHover;
		public Texture2D dropDownClick;
		public Texture2D dropDownBottom;
		public Texture2D dropDownMid;
		public Texture2D dropDownBottomHover;
		public Texture2D dropDownMidHover;
		public Texture2D dropDownMidClick;
		public Texture2D dropDownBottomClick;
		public Texture2D lightBar;
		public Texture2D darkBar;
		public Texture2D arrow;
		public Texture2D arrowDown;
		public Texture2D arrowHover;
		public Texture2D arrowDrop;
		public Texture2D arrowDropDown;
		public Texture2D arrowDropHover;
		public Texture2D arrowDropButton;
		public Texture2D arrowDropDownButton;
		public Texture2D arrowDropHoverButton;
		public Texture2D buttonDisabled;
		public Texture2D toolSelect;
		public Texture2D toolHover;
		public Texture2D toolClicked;
		public Texture2D toolHoverClicked;
		
		//Buttons to Assign to a description
		private GameObject StartButton;
		/// <summary>
		/// Shares StartButton's position and text but carries no guiText component, so clicking it
		/// loads nothing; OnGUI shows exactly one of the two.
		/// </summary>
		private GameObject StartDisabled;
		private GameObject BackToMenu;
		
		//Style Variables
		private GUIStyle textFieldStyle;
		private GUIStyle dropDownStyle;
		private GUIStyle dropDownMidStyle;
		private GUIStyle dropDownBottomStyle;
		private GUIStyle arrowDropStyle;
		private GUIStyle arrowMidStyle;
		private GUIStyle arrowBottomStyle;
		private GUIStyle disabledStyle;
		private GUIStyle toolSelected;
		private GUIStyle toolNotSelected;
		
		//For create game settings
		private string startNumPlanet = "8";
		/// <summary>
		/// Mirrors MapSettings.useToolTip; the two are only changed together, by the toggle in
		/// OnGUI.
		/// </summary>
		public bool toolTipsSelected = false;

		private bool showMapArea = false;
		private string mapAreaSelect = "Medium";

		//Create Player Settings
		int numPlayers = 2;
		/// <summary>
		/// Set together with playerRaceToChange by a row's arrow; both are reset as soon as a race
		/// or AI option is picked.
		/// </summary>
		private bool showRaceOptions = false;
		private int playerRaceToChange = -1;
		/// <summary>
		/// Holds one lobby row; an entry is in use when playerOn is set, and infoChange asks the
		/// next OnGUI pass to restyle or clear its labels.
		/// </summary>
		public struct PlayerOption{
			public GameObject playerTitle; //Who are you associated with
			public GameObject playerRace; //Create a race
			public bool playerOn;
			public bool infoChange;
			public float BarLocation;
			public bool playerIsAI;
			public string raceType; //
			public string playerType; //player or computer
		}
		/// <summary>
		/// Sets the size of playerList, and with it the number of rows built, the loop bounds and
		/// the limit for Add Player.
		/// </summary>
		static int maxPlayerNum = 8;
		/// <summary>
		/// The in-use entries always form a prefix of this array, indexes 0 to numPlayers-1,
		/// because adding turns on index numPlayers and removing turns off index numPlayers-1.
		/// </summary>
		PlayerOption[] playerList;
		
		//How tall and the amount of space between the words
		//width splits for 40 font
		int MenuFont = Screen.width / 40;
		int optFont = Screen.width/60;
		float GameOptAlign = Screen.width*0.85f;
		float StartingHeight = Screen.height*0.9f;
		int minNumPlanets = 3;
		int maxNumPlanets = 64;
		int planetNum;
		/// <summary>
		/// Vertical correction for the race arrows, which use top-origin rects while the rows are
		/// placed from the bottom; it stays 0 for ratios of 2.0 and above.
		/// </summary>
		float screenRatioOffset;
		
		void Start () {
			float screenWidth = Screen.width;
			float screenHeight = Screen.height;
			float screenRatio = screenWidth/screenHeight; //defining ratio of monitors: 4:3, 16:9, 16:10

			// For example, 1024x768 gives a ratio of 1.33 and an offset of 2*17 = 34, and
			// 1920x1080 gives 1.78 and 0.5*32 = 16.
			if (screenRatio < 1.5) {
				screenRatioOffset = optFont*2;
			}else if (screenRatio < 1.7){
				screenRatioOffset = optFont;
			}else if (screenRatio < 2.0){
				screenRatioOffset = optFont*0.5f;
			}
			
			playerList = new PlayerOption[maxPlayerNum];
			
			// The planets go at the start, at the end and between the players, so two players need
			// at least three.
			minNumPlanets = numPlayers + 1; //Needs one at the beginning end and in between
			
			textFieldStyle = new GUIStyle();
			CreateTextFieldStyle(textFieldStyle);
			
			dropDownStyle = new GUIStyle();
			CreateDropDownStyle(dropDownStyle);
			
			dropDownMidStyle = new GUIStyle();
			CreateDropDownMid(dropDownMidStyle);
			
			dropDownBottomStyle = new GUIStyle();
			CreateDropDownBottom(dropDownBottomStyle);

			arrowDropStyle = new GUIStyle();
			ArrowStyle(arrowDropStyle);

			arrowMidStyle = new GUIStyle();
			ArrowDropDownMid(arrowMidStyle);

			arrowBottomStyle = new GUIStyle();
			ArrowDropDownBottom(arrowBottomStyle);

			disabledStyle = new GUIStyle();
			CreateDisabledButton(disabledStyle);

			toolSelected = new GUIStyle();
			CreateToolISSelected(toolSelected);

			toolNotSelected = new GUIStyle();
			CreateToolNOTSelected(toolNotSelected);
			//resize background
			background.pixelInset=new Rect(-Screen.width/2,-Screen.height/2,Screen.width,Screen.height);
						
			StartButton = new GameObject("StartButton");
			StartButton.AddComponent<guiText>();
			StartButton.GetComponent<guiText>().sceneName = "Space1";
			// The guiText component loads its sceneName when the label is clicked, so this label
			// opens the game scene.
			StyleGUI(StartButton,"Start Game",new Vector2(GameOptAlign, Screen.height/10),coolFont,MenuFont);
			
			StartDisabled = new GameObject("StartDiabled");
			StyleGUI(StartDisabled,"Start Game",new Vector2(GameOptAlign, Screen.height/10),coolFont,MenuFont);
			StartDisabled.guiText.color = Color.gray;
			// Hidden at first; OnGUI switches it with StartButton based on whether the planet
			// count is in range.
			StartDisabled.gameObject.SetActive(false);
			
			//Going back to the title screen
			BackToMenu = new GameObject("BackButton");
			BackToMenu.AddComponent<guiText>();
			BackToMenu.GetComponent<guiText>().sceneName = "Splash Screen";
			StyleGUI(BackToMenu,"Menu",new Vector2(Screen.width/10,Screen.height/10),coolFont,MenuFont);

			GameObject GameOptMenu = new GameObject("GameMenu");
			StyleGUI(GameOptMenu,"Game Menu",new Vector2(GameOptAlign, StartingHeight),coolFont,MenuFont);

			GameObject numPlanetText = new GameObject("Number of Planets");
			StyleGUI(numPlanetText,"Number of Planets",new Vector2(GameOptAlign, StartingHeight - 2*MenuFont),coolFont,optFont);

			GameObject mapArea = new GameObject("Map Area");
			StyleGUI(mapArea,"Map Area",new Vector2(GameOptAlign,StartingHeight - 4*MenuFont - optFont),coolFont,optFont);
			
			GameObject toolTipText = new GameObject("Tool Tips");
			StyleGUI(toolTipText,"Enable Tool Tips",new Vector2(GameOptAlign + optFont*2, StartingHeight - 11*MenuFont - optFont),coolFont,optFont);

			GameObject PlayerOptMenu = new GameObject("PlayerMenu");
			StyleGUI(PlayerOptMenu,"Player Menu",new Vector2(Screen.width/8, StartingHeight),coolFont,MenuFont);
			
			//Assuming a game has at least 2 players
			//Creating all possible GameObjects
			for (int i = 1; i <= maxPlayerNum ; i++){
				// Each row gets three flat textures: a number box, a name bar and a race bar. Zero
				// scale makes their pixelInset the full on-screen size.
				GameObject GUITextureBar = new GameObject("Bar " + i); //Creates the bar that name goes on
				GUITextureBar.transform.localScale = new Vector3(0, 0, 1);
				GUITextureBar.transform.position = new Vector3(0, 0, -.5f);
				GUITextureBar.AddComponent(typeof(GUITexture));
				
				GameObject colorBox = new GameObject("Number Slot " + i); //the number,color box for the number,color of the player
				colorBox.transform.localScale = new Vector3(0, 0, 1);
				colorBox.transform.position = new Vector3(0, 0, -.5f);
				colorBox.AddComponent(typeof(GUITexture));
				
				GameObject colorBox2 = new GameObject("Race Slot " + i); //the number,color box for the number,color of the player
				colorBox2.transform.localScale = new Vector3(0, 0, 1);
				colorBox2.transform.position = new Vector3(0, 0, -.5f);
				colorBox2.AddComponent(typeof(GUITexture));
				
				// Row bottoms are spaced 2*optFont apart, counted up from the bottom; at
				// 1920x1080, row 1 is at 972-96-32 = 844 and row 2 at 780.
				float planetOptPoint = StartingHeight - 2*MenuFont - optFont*(i-.5f)*2.0f;
				
				GameObject numText = new GameObject("Number " + i);
				StyleGUI(numText,"" + i,new Vector2(Screen.width/12 + optFont,planetOptPoint + optFont),coolFont,optFont);
				// Odd rows use the light texture and even rows the dark one, so the rows
				// alternate.
				if (i%2 != 0){
					colorBox.guiTexture.texture = lightBar;
					GUITextureBar.guiTexture.texture = lightBar;
					colorBox2.guiTexture.texture = lightBar;
				}else{
					colorBox.guiTexture.texture = darkBar;
					GUITextureBar.guiTexture.texture = darkBar;
					colorBox2.guiTexture.texture = darkBar;
				}
				colorBox.guiTexture.pixelInset = new Rect(Screen.width/12, planetOptPoint, optFont*2, optFont*2);
				// The pieces sit left to right: the number box is 2*optFont wide, the name bar
				// follows after a 2-pixel gap and takes 25% of the width, and the race bar follows
				// after 4 pixels and takes 30%.
				GUITextureBar.guiTexture.pixelInset = new Rect(Screen.width/12 + optFont*2 + 2, planetOptPoint, Screen.width*.25f, optFont*2);
				colorBox2.guiTexture.pixelInset = new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, planetOptPoint, Screen.width*.3f, optFont*2);
				
				// These labels start empty; OnGUI fills them in when the row is turned on and
				// infoChange is set.
				playerList[i-1].playerTitle = new GameObject("Player " + i);
				playerList[i-1].playerTitle.AddComponent(typeof(GUIText));
				playerList[i-1].playerRace = new GameObject("Race " + i);;
				playerList[i-1].playerRace.AddComponent(typeof(GUIText));
				playerList[i-1].playerOn = false;
				playerList[i-1].BarLocation = planetOptPoint;
				playerList[i-1].playerIsAI = true;
				playerList[i-1].raceType = "Defensive";
				playerList[i-1].playerType = "Computer";
			}
			// The first two rows start in use: row 0 as the human player with the Crixus race, and
			// row 1 as a defensive AI. The MapSettings writes below match these defaults.
			playerList[0].playerOn = true;
			playerList[0].playerIsAI = false;
			playerList[0].infoChange = true;
			playerList[0].raceType = "The Galactic Republic of Crixus";
			playerList[0].playerType = "Player";
			playerList[1].playerOn = true;
			playerList[1].infoChange = true;

			MapSettings.GetInstance().clientCount = numPlayers;
			MapSettings.GetInstance().factionTypes[0] = FactionType.CRIXUS;
			MapSettings.GetInstance().aiTypes[1] = AIType.DEFENSIVE;
		}
		
		//Basic function that just creats just the how the text will appear
		void StyleGUI(GameObject textObject,string textValue, Vector2 pos, Font fontType, int size){
			
			// Adds a GUIText only if one is missing, so it can restyle objects that already have
			// text, as OnGUI does whenever a row's infoChange is set.
			if (textObject.GetComponent(typeof(GUIText)) == null){
				textObject.AddComponent(typeof(GUIText)); //Adding the text component to the gameObject
			}
			textObject.guiText.anchor = TextAnchor.MiddleCenter; //align it to the center
			textObject.guiText.text = textValue; //assigning the initial text to the game object
			textObject.guiText.pixelOffset = pos; //setting the position of the text
			textObject.guiText.font = fontType; //changing the font type
			textObject.guiText.fontSize = size; //changing the size of the text
		}
		
		//Textfield style
		void CreateTextFieldStyle(GUIStyle textField){
			// Overflow lets the background texture extend past the rect, by optFont/2 above and
			// optFont/3 below; at optFont 32 that is 16 and 10 pixels.
			BasicGUIStyle(textField,textFieldBackground,textFieldHover);
			textField.overflow.top = optFont/2;
			textField.overflow.bottom = optFont/3;
		}
		
		//Dropdown style
		void CreateDropDownStyle(GUIStyle dropDown){
			// Dropdowns and arrows add a pressed-state background to the base style; the tool
			// toggle styles and the disabled style have none.
			BasicGUIStyle(dropDown,dropDownBackground,dropDownHover);
			dropDown.active.textColor = Color.white;
			dropDown.active.background = dropDownClick;
		}

		void ArrowStyle(GUIStyle arrowStyle){
			BasicGUIStyle(arrowStyle,arrow,arrowHover);
			arrowStyle.active.textColor = Color.white;
			arrowStyle.active.background = arrowDown;
		}

		void ArrowDropDownMid(GUIStyle arrowStyle){
			BasicGUIStyle(arrowStyle,arrowDrop,arrowDropHover);
			arrowStyle.active.textColor = Color.white;
			arrowStyle.active.background = arrowDropDown;
		}

		void ArrowDropDownBottom(GUIStyle arrowStyle){
			BasicGUIStyle(arrowStyle,arrowDropButton,arrowDropHoverButton);
			arrowStyle.active.textColor = Color.white;
			arrowStyle.active.background = arrowDropDownButton;
		}

		void CreateDropDownMid(GUIStyle dropDown){
			BasicGUIStyle(dropDown,dropDownMid,dropDownMidHover);
			dropDown.active.textColor = Color.white;
			dropDown.active.background = dropDownMidClick;
		}

		void CreateDropDownBottom(GUIStyle dropDown){
			BasicGUIStyle(dropDown,dropDownBottom,dropDownBottomHover);
			dropDown.active.textColor = Color.white;
			dropDown.active.background = dropDownBottomClick;
		}

		/// <summary>
		/// The disabled look for Add/Remove Player; OnGUI ignores the result of buttons drawn with
		/// it, so they only show that the action is unavailable.
		/// </summary>
		void CreateDisabledButton(GUIStyle button){
			button.font = coolFont;
			button.fontSize = optFont;
			button.normal.textColor = Color.gray;
			button.normal.background = buttonDisabled;
			button.alignment = TextAnchor.MiddleCenter;
		}

		void CreateToolNOTSelected(GUIStyle selected){
			BasicGUIStyle(selected,toolSelect,toolHover);
		}

		void CreateToolISSelected(GUIStyle selected){
			BasicGUIStyle(selected,toolClicked,toolHoverClicked);
		}
		
		void BasicGUIStyle(GUIStyle style,Texture2D normalBack,Texture2D hover){
			// Base shared by most styles: the lobby font at option size, white centered text, and
			// separate normal and hover backgrounds.
			style.font = coolFont;
			style.fontSize = optFont;
			style.normal.textColor = Color.white;
			style.normal.background = normalBack;
			style.hover.textColor = Color.white;
			style.hover.background = hover;
			style.alignment = TextAnchor.MiddleCenter;
		}
		
		//The draw for the GUI in game opts and player opts
		void OnGUI(){
			// Input is capped at two characters. A value that fails to parse is reset to "8". An
			// empty field leaves planetNum at 0 from TryParse, which fails the range check, so the
			// field turns red and Start is disabled.
			startNumPlanet = GUI.TextField(new Rect(GameOptAlign - optFont*1.5f, (Screen.height) - (StartingHeight - 2*MenuFont - optFont),optFont*3,optFont),startNumPlanet,2,textFieldStyle);
			if (int.TryParse(startNumPlanet,out planetNum) || startNumPlanet.Equals(string.Empty)){
				if (minNumPlanets <= planetNum && planetNum <= maxNumPlanets){
					MapSettings.GetInstance().planetCount=planetNum;
					// With the field valid, the bounds are recomputed every frame as count times
					// area scale: High 2.5, Medium 2, Low 1.5. Eight planets on Medium give bounds
					// of (16,16).
					float areaScale = mapAreaSelect.Equals("High") ? 2.5f : mapAreaSelect.Equals("Low") ? 1.5f : 2f;
					MapSettings.GetInstance().mapBounds=new Vector2(planetNum*areaScale,planetNum*areaScale);
					textFieldStyle.normal.textColor = Color.white;
					StartButton.gameObject.SetActive(true);
					StartDisabled.gameObject.SetActive(false);
				}else{
					textFieldStyle.normal.textColor = Color.red;
					StartButton.gameObject.SetActive(false);
					StartDisabled.gameObject.SetActive(true);
				}
			}else{
				startNumPlanet = "8";
			}

			// The main button only opens the list; each option below it closes the list and
			// updates mapBounds at once.
			if (GUI.Button(new Rect(GameOptAlign - optFont*4, Screen.height - (StartingHeight - 4*MenuFont - optFont*2),optFont*8,optFont*2), mapAreaSelect,dropDownStyle)){
				showMapArea = true;
			}

			if (showMapArea){
				// The options stack downward in 2*optFont steps below the main button, at offsets
				// of 4, 6 and 8 optFont.
				if (GUI.Button(new Rect(GameOptAlign - optFont*4, Screen.height - (StartingHeight- 4*MenuFont - optFont*4),optFont*8,optFont*2), "High",dropDownMidStyle)){
					mapAreaSelect = "High";
					showMapArea = false;
					MapSettings.GetInstance().mapBounds=new Vector2(planetNum*2.5f,planetNum*2.5f);
				}
				if (GUI.Button(new Rect(GameOptAlign - optFont*4, Screen.height - (StartingHeight- 4*MenuFont - optFont*6),optFont*8,optFont*2), "Medium",dropDownMidStyle)){
					mapAreaSelect = "Medium";
					showMapArea = false;
					MapSettings.GetInstance().mapBounds=new Vector2(planetNum*2f,planetNum*2f);
				}
				if (GUI.Button(new Rect(GameOptAlign - optFont*4, Screen.height - (StartingHeight- 4*MenuFont - optFont*8),optFont*8,optFont*2), "Low",dropDownBottomStyle)){
					mapAreaSelect = "Low";
					showMapArea = false;
					MapSettings.GetInstance().mapBounds=new Vector2(planetNum*1.5f,planetNum*1.5f);
				}
			}	
			
			// One checkbox is drawn with a selected or unselected style; clicking it flips the
			// flag and MapSettings together.
			if (toolTipsSelected){
				if (GUI.Button(new Rect(GameOptAlign - optFont*3.5f, Screen.height - (StartingHeight- 11*MenuFont - optFont*.3f), optFont,optFont),"",toolSelected)){
					toolTipsSelected = false;
					MapSettings.GetInstance().useToolTip = false;
				}
			}else if (GUI.Button(new Rect(GameOptAlign - optFont*3.5f, Screen.height - (StartingHeight- 11*MenuFont - optFont*.3f), optFont,optFont),"",toolNotSelected)){
				toolTipsSelected = true;
				MapSettings.GetInstance().useToolTip = true;
			}
				
			//While one race is being changed, you cannot change any other things
			if (playerRaceToChange == -1){
				//looping though all 8 players to see if they are turned on or not
				for (int i = 0; i < maxPlayerNum; i++){
					if (playerList[i].playerOn){
						//if states changed update the information to be shown
						if (playerList[i].infoChange){
							// The type label goes over the name bar and the race label over the
							// race bar, each optFont above the row's bottom edge, which centers
							// them in the 2*optFont-high row.
							StyleGUI(playerList[i].playerTitle,playerList[i].playerType,new Vector2(Screen.width/8, playerList[i].BarLocation+optFont),coolFont,optFont);
							StyleGUI(playerList[i].playerRace,playerList[i].raceType,new Vector2(Screen.width*.53f,playerList[i].BarLocation+ optFont),coolFont,optFont);
							playerList[i].playerTitle.guiText.anchor = TextAnchor.MiddleLeft;
							playerList[i].infoChange = false;
						}
						// Top-origin y of row i's arrow. At 1920x1080 for row 0 it is 96+64+16 =
						// 176, while the bar spans 172 to 236 from the top.
						if (GUI.Button(new Rect(Screen.width*.375f, 2*MenuFont + optFont*(i+1)*2+screenRatioOffset, optFont*1.5f,optFont*1.5f),"",arrowDropStyle)){
							//if that arrow is clicked, the dropdown is showen and that race can be changed until a new one is selected
							showRaceOptions = true;
							playerRaceToChange = i;
							// Ends the loop at the first clicked arrow, so only one row's list can
							// open.
							i = maxPlayerNum;
						}	
					}else if (playerList[i].infoChange){
						// The row was removed: its labels are emptied, but the textures stay.
						playerList[i].playerTitle.guiText.text = string.Empty;
						playerList[i].playerRace.guiText.text = string.Empty;
					}
				}	
			}
			//if doing the above, then the dialogue window is shown for races
			if (showRaceOptions && playerRaceToChange >= 0){	
				//if it's an AI, then the only choice is which type of AI
				if (playerList[playerRaceToChange].playerIsAI){
					// The three options fill rows index+2, +3 and +4, just below the row's arrow
					// at index+1. Each option is 2*optFont high.
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont +optFont*(playerRaceToChange+2)*2, Screen.width*.3f,optFont*2), "Defensive",arrowMidStyle)){
						playerList[playerRaceToChange].raceType = "Defensive";
						MapSettings.GetInstance().aiTypes[playerRaceToChange] = AIType.DEFENSIVE;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont +optFont*(playerRaceToChange+3)*2, Screen.width*.3f,optFont*2), "Aggresive",arrowMidStyle)){
						playerList[playerRaceToChange].raceType = "Aggressive";
						MapSettings.GetInstance().aiTypes[playerRaceToChange] = AIType.AGGRESIVE;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont +optFont*(playerRaceToChange+4)*2, Screen.width*.3f,optFont*2), "Expansive",arrowBottomStyle)){
						playerList[playerRaceToChange].raceType = "Expansive";
						MapSettings.GetInstance().aiTypes[playerRaceToChange] = AIType.EXPANSIVE;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
				//if it is a player, then make races we want to allow
				}else{
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont +optFont*(playerRaceToChange+2)*2, Screen.width*.3f,optFont*2), "The Galactic Republic of Crixus",arrowMidStyle)){
						playerList[playerRaceToChange].raceType = "The Galactic Republic of Crixus";
						MapSettings.GetInstance().factionTypes[playerRaceToChange] = FactionType.CRIXUS;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont + optFont*(playerRaceToChange+3)*2, Screen.width*.3f,optFont*2), "The Gilgamecs",arrowMidStyle)){
						playerList[playerRaceToChange].raceType = "The Gilgamecs";
						MapSettings.GetInstance().factionTypes[playerRaceToChange] = FactionType.GILGAMECS;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
					if (GUI.Button(new Rect(Screen.width/12 + optFont*2 + 4 + Screen.width*.25f, 2*MenuFont + optFont*(playerRaceToChange+4)*2, Screen.width*.3f,optFont*2), "The Beliebers",arrowBottomStyle)){
						playerList[playerRaceToChange].raceType = "The Beliebers";
						MapSettings.GetInstance().factionTypes[playerRaceToChange] = FactionType.BELIEBER;
						showRaceOptions = false;
						playerList[playerRaceToChange].infoChange = true;
						playerRaceToChange = -1;
					}
				}
			} 
			//gui buttons to add and remove players
			if (numPlayers == maxPlayerNum){ 
				// At eight players, a non-clickable Add button takes the place of the live one.
				GUI.Button(new Rect(Screen.width*.25f, 2*MenuFont + optFont*21, optFont*10, optFont*2), "Add Player",disabledStyle);
			}else if (GUI.Button(new Rect(Screen.width*.25f, 2*MenuFont + optFont*21, optFont*10, optFont*2), "Add Player",dropDownStyle)){
				// Turns on the next free slot. The minimum planet count then rises with the player
				// count, so a count that was valid can turn red.
				playerList[numPlayers].playerOn = true; //turn on a player when you add them
				playerList[numPlayers].infoChange = true;
				numPlayers++;
				MapSettings.GetInstance().clientCount=numPlayers;
				minNumPlanets = numPlayers + 1; //The minimum number shold be change by 1
			}
			// Two is the lowest player count allowed; below it, Remove is drawn disabled.
			if (numPlayers == 2){
				GUI.Button(new Rect(Screen.width*.25f  + optFont*10, 2*MenuFont + optFont*21, optFont*10, optFont*2), "Remove Player",disabledStyle);
			}else if (GUI.Button(new Rect(Screen.width*.25f  + optFont*10, 2*MenuFont + optFont*21, optFont*10, optFont*2), "Remove Player",dropDownStyle)){
				// The last slot is turned off, and infoChange makes the next pass empty its
				// labels.
				playerList[numPlayers-1].playerOn = false; //turn off a player when you remove them
				playerList[numPlayers-1].infoChange = true;
				numPlayers--;
				MapSettings.GetInstance().clientCount=numPlayers;
				minNumPlanets = numPlayers + 1;//The minimum number shold be change by 1
			}
		}
	}
}
