using UnityEngine;

namespace SpaceHostCostToCost{
	/// <summary>
	/// Draws one slot icon per fleet slot beneath each planet the local player owns.
	/// </summary>
	public class FleetSlotGUI : MonoBehaviour {
		
		public Texture2D emptySlotTexture;
		public Texture2D fullSlotTexture;
		
		public GUISkin guiSkin;
		
		// Reference to the GameController
		private GameController gameController;
		
		/// <summary>
		/// The id of the player this GUI is for, used to determine which planets to render
		/// </summary>
		private int playerIndex;
		
		// Use this for initialization
		void Start () {
			
			// Locate the GameController
			gameController = GameObject.Find("GameController").GetComponent<GameController>();
		
			// Check to see if we're the server or client and set the local PlayerId to the MultiPlayerController.playerIndex value
			if(Network.isServer || Network.isClient) {
				playerIndex = ((MultiPlayerGameController)gameController).playerIndex;
			} else {
				playerIndex = 0;
			}
		
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Attempt to retrieve the local PlayerId
			if(Network.isClient && playerIndex == 0) {
				// On a client, playerIndex 0 means not yet assigned, so it is read again until it
				// changes.
				playerIndex = ((MultiPlayerGameController)gameController).playerIndex;
			}
		}
		
		
		void OnGUI()
		{
			
			GUI.skin = guiSkin;
			
			Planet[] planets;
			
			
			if(Network.isServer || Network.isClient) {
				// Networked games copy the synchronized planet list into a new array on every
				// OnGUI call.
				planets = (Planet[])((MultiPlayerGameController)gameController).synchronizedPlanets.ToArray(typeof(Planet));
			}
			else {
				planets = gameController.map.planets;
			}
			
			
			foreach(Planet planet in planets)
			{
				if(planet.Faction.playerIndex == playerIndex)
				{

					float scale = 5.0f / (planet.transform.position - this.transform.position).magnitude;
					Vector2 temp = (Vector2) Camera.main.WorldToScreenPoint(planet.transform.position);
					
					int temp2 = - 30;
					
					// Slots count from 1, and slot i shows full while i is at most fullFleetSlots.
					// Each slot sits 30 scaled pixels right of the last, so three slots sit at
					// -30, 0 and +30.
					for(int i = 1; i<=planet.fleetSlots; i++)
					{
						Texture2D slotTexture = (planet.fullFleetSlots < i) ? emptySlotTexture : fullSlotTexture;
						
						GUI.DrawTexture(new Rect(temp.x+temp2*scale-15*scale, Screen.height-temp.y+80*scale, 30*scale, 80*scale), slotTexture);
						temp2 = temp2+30;
					}
				}
			}
		}

	}
}
