/*
 * Shows a radial building menu around a planet the local player owns while the right mouse button
 * is held, and turns the cursor's direction at release into a building request. OnGUI compares the
 * button with its value from the previous call: the first held call takes the planet from
 * MousePoint, later held calls draw the menu, and the release call sends the choice and clears the
 * planet. getRadialTexture sets currentTexture and the stretch fields, which both the drawing and
 * chooseBuildingSelectionEvent read.
 */
using UnityEngine;

namespace SpaceHostCostToCost{
	public class BuildingSelect : MonoBehaviour
	{
		public Vector3 planetLocation;
		Rect button = new Rect(Screen.width-300,100,200,400);

		public Camera cameraToUse;
		private Camera cam;
		private bool opengui = false;
		public bool useMainCamera = true;
		private MousePoint mousePoint;
		
		private Planet GUIPlanet = null;
		private Planet OldGUIPlanet = null;
		
		public Texture2D[] buildingSelections;
		public int currentTexture;
		public Texture2D defaultBuildingSelection;
		
		public GUISkin guiSkin;

		// Reference to the GameController
		private GameController gameController;
		
		private PlayerClient pc;
		private int playerIndex;
		private bool planetSelected = false;
		private bool rightMouseButton = false;
		private bool oldRightMouseButton = false;
		
		private int radialTextureOffsetX = 0;
		private int radialTextureOffsetY = 0;
		private int radialScaleX = 0;
		private int radialScaleY = 0;
		/// <summary>
		/// Screen-pixel dead zone around the planet: inside it the default texture is drawn and a
		/// release sends nothing.
		/// </summary>
		private float selectionRadiusThreshold = 32.0f;
		
		
		// Use this for initialization
		void Start ()
		{
			mousePoint = MousePoint.getInstance();

			if(useMainCamera)
			{
				cam = Camera.main;
			}
			else
			{
				cam = cameraToUse;
			}

			gameController = GameObject.Find("GameController").GetComponent<GameController>();
			playerIndex = 0;
		}

		// Update is called once per frame
		void Update ()
		{
			// Attempt to retrieve the local PlayerId
			if(Network.isClient && playerIndex == 0)
			{
				playerIndex = ((MultiPlayerGameController)gameController).playerIndex;
			}

		}
		
		void OnGUI()
		{
			// Kept so a release shows up as held on the last call but not on this one.
			oldRightMouseButton = rightMouseButton;
			rightMouseButton = Input.GetMouseButton(1);

			if( rightMouseButton && GUIPlanet != null )
			{
				GUI.skin = guiSkin;
				
				if(GUIPlanet.Faction.playerIndex == playerIndex)
				{
					
					// Menu size falls with distance from this object: at distance 10 the scale is
					// 2, so the 64-pixel base becomes 128 pixels.
					float scale = 20.0f / (GUIPlanet.transform.position - this.transform.position).magnitude;
					
					// WorldToScreenPoint measures y from the bottom of the screen while GUI rects
					// measure from the top, hence Screen.height - planetPos.y below.
					Vector2 planetPos = (Vector2) Camera.main.WorldToScreenPoint(GUIPlanet.transform.position);
					Vector2 mousePos = (Vector2) Input.mousePosition;
					float temp = (planetPos - mousePos).magnitude;
					
					if(temp > selectionRadiusThreshold)
					{
						getRadialTexture(planetPos,mousePos);
						// The stretch fields add 16 base pixels on one axis, and the offsets move
						// the rect left or up so the growth points toward the cursor's sector.
						GUI.DrawTexture(new Rect(planetPos.x-scale*(32+radialTextureOffsetX), Screen.height-planetPos.y-scale*(32+radialTextureOffsetY), (64+radialScaleX)*scale, (64+radialScaleY)*scale), buildingSelections[currentTexture] );
					}
					else
					{
						GUI.DrawTexture(new Rect(planetPos.x-scale*32, Screen.height-planetPos.y-scale*32, 64*scale, 64*scale), defaultBuildingSelection );
					}
				}
			} else if( !rightMouseButton && oldRightMouseButton )
			{
				// right mouse button has been let off
				if(GUIPlanet != null)
				{

					Vector2 planetPos = (Vector2) Camera.main.WorldToScreenPoint(GUIPlanet.transform.position);
					Vector2 mousePos = (Vector2) Input.mousePosition;
					float temp = (planetPos - mousePos).magnitude;
					
					if(temp > selectionRadiusThreshold)
					{
						// Must come before GUIPlanet is cleared, because
						// chooseBuildingSelectionEvent reads GUIPlanet.
						chooseBuildingSelectionEvent(GUIPlanet);
					}
					
					GUIPlanet = null;
				}
			}  else if ( rightMouseButton && GUIPlanet == null )
			{
				// A planet is taken only while none is held, so it stays fixed for the whole
				// press; a null result is retried on the next held call.
				GUIPlanet = mousePoint.getRightSelectedPlanet();
			}
		}
		
		private void getRadialTexture(Vector2 planetPos, Vector2 mousePos)
		{
			// Vector2.Angle gives 0–180 with no sign, so a cursor below the planet is mirrored to
			// 360 - angle, giving a counterclockwise angle from the right in 0–360.
			float angle = Vector2.Angle(new Vector2(1.0f, 0.0f), mousePos - planetPos);
			
			if(mousePos.y < planetPos.y)
			{
				angle = 360.0f - angle;
			}
			
			Debug.Log(angle);
			
			float cuts = 0.0f;
			
			// Takes the first 45° boundary above the angle: at 100° the loop passes 45 and 90 and
			// stops at 135, giving sector 2.
			for(int i = 0; i<8; i++)
			{
				cuts += 45.0f;
				
				if(angle < cuts)
				{
					currentTexture = i;
					break;
				}
			}
			
			// Sectors 0 and 7 stretch right, 1–2 up, 3–4 left and 5–6 down.
			if(currentTexture < 1)
			{
				radialScaleX = 16;
				radialScaleY = 0;
				
				radialTextureOffsetX = 0;
				radialTextureOffsetY = 0;
				
			}
			else if(currentTexture < 3)
			{
				radialScaleY = 16;
				radialScaleX = 0;
				
				radialTextureOffsetX = 0;
				radialTextureOffsetY = 16;
			}
			else if(currentTexture < 5)
			{
				radialScaleX = 16;
				radialScaleY = 0;
				
				radialTextureOffsetX = 16;
				radialTextureOffsetY = 0;
				
			}
			else if(currentTexture < 7)
			{
				radialScaleY = 16;
				radialScaleX = 0;
				
				radialTextureOffsetX = 0;
				radialTextureOffsetY = 0;
				
			}
			else
			{
				radialScaleX = 16;
				radialScaleY = 0;
				
				radialTextureOffsetX = 0;
				radialTextureOffsetY = 0;
			}
		}
		
		private void chooseBuildingSelectionEvent(Planet planet)
		{
			PlayerClient targetPlayerClient = null;
			
			if(gameController == null) { Debug.Log("didnt find gc"); }
			
			// Which client raises the event depends on the network role: the host's own client, a
			// client's remote event controller client, or offline the client at playerIndex.
			if(Network.isServer)
			{
				targetPlayerClient = gameController.playerClient;
			}
			else if(Network.isClient)
			{
				targetPlayerClient = ((MultiPlayerGameController)gameController).remoteEventController.playerClient;
			}
			else
			{
				targetPlayerClient = gameController.clients[playerIndex];
			}
			
			if(GUIPlanet.Faction.playerIndex == targetPlayerClient.faction.playerIndex)
			{
				// Each sector maps to one DevType and BuildingType pair, and only values 0–7 send
				// anything.
				switch(currentTexture)
				{
				case 0:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.BUILD_MAT, BuildingType.STORAGE);
					break;
				case 1:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.POPULATION, BuildingType.FACTORY);
					break;
				case 2:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.POPULATION, BuildingType.STORAGE);
					break;
				case 3:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.SHIP_MAT, BuildingType.FACTORY);
					break;
				case 4:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.SHIP_MAT, BuildingType.STORAGE);
					break;
				case 5:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.DEFENSE, BuildingType.FACTORY);
					break;
				case 6:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.DEFENSE, BuildingType.STORAGE);
					break;
				case 7:
					targetPlayerClient.RaisePlayerBuildingSelect(GUIPlanet.Faction.playerIndex, GUIPlanet, DevType.BUILD_MAT, BuildingType.FACTORY);
					break;
				}
				
			}
		}

		
	}
}
