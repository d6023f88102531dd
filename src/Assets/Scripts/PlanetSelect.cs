/*
 * Marks the local player's selected planets with an icon and a bauble that bobs up and down above
 * it. Start and Update find the PlayerClient to listen to and subscribe to its select and deselect
 * events. That client is clients[0] offline, the controller's own client on a server, and the
 * remote event controller's client on a network client. The select handler adds a planet once, and
 * deselect empties the whole list. Update moves the bauble each frame, and OnGUI draws each listed
 * planet that belongs to the client's faction.
 */
using System.Collections;
using UnityEngine;

namespace SpaceHostCostToCost{

	public class PlanetSelect : MonoBehaviour {
		
		public Texture2D planetSelectIcon;
		public Texture2D planetSelectBauble;
		public GUISkin guiSkin;
		
		private GameController gameController;
		
		private PlayerClient playerClient;
		
		private ArrayList planets;
		
		private float baubleOffset;
		private float baubleMaxOffset;
		private bool baubleRising;
		private int baubleLoopSeconds;
		
		// Use this for initialization
		void Start () {
			// Locate the GameController
			gameController = GameObject.Find("GameController").GetComponent<GameController>();
		
			// Grab some informations from the gamecontroller
			playerClient = gameController.clients[0];
			
			// Register to the selection event
			if(playerClient != null)
			{
				playerClient.PlayerPlanetSelect += new HandlePlayerPlanetSelect(this.HandlePlayerPlanetSelect);
				playerClient.PlayerPlanetDeselect += new HandlePlayerPlanetDeSelect(HandlePlayerPlanetDeselect);
			}
			
			planets = new ArrayList();
		
			baubleOffset = 0f;
			baubleMaxOffset = 32f;
			
			baubleRising = true;
			baubleLoopSeconds = 1;
		}
		
		void Update()
		{
			// Runs only while no client is held; once one is set neither branch runs again, so the
			// handlers are attached once per client found.
			if(playerClient == null && !Network.isClient && !Network.isServer)
			{
				playerClient = gameController.clients[0];
				
				// Register to the selection event
				playerClient.PlayerPlanetSelect += new HandlePlayerPlanetSelect(this.HandlePlayerPlanetSelect);
				playerClient.PlayerPlanetDeselect += new HandlePlayerPlanetDeSelect(HandlePlayerPlanetDeselect);	
			}
			else if(playerClient == null)
			{
				if(Network.isServer)
				{
					
					playerClient = gameController.playerClient;
					
				}
				else if(Network.isClient)
				{

					playerClient = ((MultiPlayerGameController)gameController).remoteEventController.playerClient;

				}
				
				// Register to the selection event
				playerClient.PlayerPlanetSelect += new HandlePlayerPlanetSelect(this.HandlePlayerPlanetSelect);
				playerClient.PlayerPlanetDeselect += new HandlePlayerPlanetDeSelect(HandlePlayerPlanetDeselect);
			}
			
			updateBaubleOffset();
		}
		
		void OnGUI()
		{
			GUI.skin = guiSkin;
			
			foreach(Planet planet in planets)
			{
				// Only render planets owned by this player
				if(planet.Faction.playerIndex == playerClient.faction.playerIndex) {
					
					// Inverse distance sizing: at distance 30 the scale is 0.5, giving a 32-pixel
					// icon.
					float scale = 15.0f / (planet.transform.position - this.transform.position).magnitude;
					
					Vector2 temp = (Vector2) Camera.main.WorldToScreenPoint(planet.transform.position);

					GUI.DrawTexture(new Rect(temp.x-scale*32, Screen.height-temp.y-scale*32, 64*scale, 64*scale), planetSelectIcon);
					// The bauble sits 64 scaled pixels above the planet centre and rises further
					// by baubleOffset.
					GUI.DrawTexture(new Rect(temp.x-scale*16, Screen.height-temp.y-scale*64-baubleOffset*scale, 32*scale, 32*scale), planetSelectBauble);
				}
			}
		}

		public void HandlePlayerPlanetSelect(Planet planet)
		{
			// The Contains check keeps a planet that is selected again from being listed twice.
			if(!planets.Contains(planet)) { planets.Add(planet); }
		}
		
		public void HandlePlayerPlanetDeselect(Planet planet, ArrayList fleetIndeces)
		{
			// Replaces the whole list instead of removing the given planet, so any deselect clears
			// every marker.
			planets = new ArrayList();
		}
		
		private void updateBaubleOffset()
		{
			
			if(baubleRising)
			{
				// With a maximum of 32 and a one-second loop, the offset climbs 32 pixels per
				// second to the top, then falls back to 0, clamping at each end before it
				// reverses.
				baubleOffset += (baubleMaxOffset/baubleLoopSeconds)*Time.deltaTime;
				if(baubleOffset > baubleMaxOffset) { baubleOffset = baubleMaxOffset; baubleRising = !baubleRising; }
			}
			else
			{
				baubleOffset -= (baubleMaxOffset/baubleLoopSeconds)*Time.deltaTime;
				if(baubleOffset < 0) { baubleOffset = 0; baubleRising = !baubleRising; }
			}
		}
	}
}
