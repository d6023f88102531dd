/*
 * Draws a vertical defence bar beside each planet that the local player owns or that is on the
 * fully visible layer, sized inversely to its distance from this object. When networked, the
 * player index and the planet list come from the multiplayer controller, and a client re-reads the
 * index each frame while it is still 0. Offline, the index is 0 and the planets come from the map.
 */
using UnityEngine;

namespace SpaceHostCostToCost{
	public class PlanetHealth : MonoBehaviour {
		
		public Texture2D healthBarBackground;
		public Texture2D health;
		public Rect baseArea = new Rect(0,0,102,1024);
		public float offset = -600;
		public int depth = 1;
		public GUISkin guiSkin;
		
		GameController gameController;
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
				playerIndex = ((MultiPlayerGameController)gameController).playerIndex;
			}
		}
		
		
		void OnGUI()
		{
			GUI.skin = guiSkin;
			
			Planet[] planets;
			
			
			if(Network.isServer || Network.isClient) {
				planets = (Planet[])((MultiPlayerGameController)gameController).synchronizedPlanets.ToArray(typeof(Planet));
			}
			else {
				planets = gameController.map.planets;
			}
			
			
			foreach(Planet planet in planets)
			{
				
				if(planet.Faction.playerIndex == playerIndex || planet.gameObject.layer == LayerSettings.FULLY_VISIBLE_LAYER)
				{
					// At distance 10 the scale is 0.1, so the 102 by 1024 base area becomes about
					// 10 by 102 pixels.
					float scale = 1.0f / (planet.transform.position - this.transform.position).magnitude;
					Vector2 temp = (Vector2) Camera.main.WorldToScreenPoint(planet.transform.position);
					
					// Shifted left by the scaled offset and by the planet's x scale times 20,
					// centred vertically on the planet with the GUI y axis flipped.
					Rect r = new Rect(temp.x-baseArea.width*scale/2 + offset * scale-planet.transform.localScale.x*20*scale, ( Screen.height-(temp.y+baseArea.height*scale/2) ), baseArea.width*scale, baseArea.height*scale);
					GUI.DrawTexture(r, healthBarBackground, ScaleMode.StretchToFill, false);
					float newWidth = r.width*1.0f;
					// The second texture covers the top 1 - DefenseRating/MaxDefenseRating of the
					// bar, so at 30 of 100 defence it covers 70% of the height.
					float newHeight = r.height*(1-planet.DefenseRating/planet.MaxDefenseRating);
					r.x = r.x + (r.width-newWidth)/2;
					r.width = newWidth;
					r.height = newHeight;
					GUI.DrawTexture(r, health, ScaleMode.StretchToFill, false);
					GUI.depth = depth;
				}
				
			}
		}
		
	}
}
