using UnityEngine;
using System.Collections;

namespace SpaceHostCostToCost
{
	/// <summary>
	/// Game controller. 
	/// 
	/// Designed to be the central controller for all game states, calling move operations and combat sequences. 
	/// </summary>
	public abstract class GameController : MonoBehaviour
	{
		public GalaxyMap map;
	
		public PlayerClient playerClient;
	
		/// <summary>
		/// Runs at construction, so the array length is fixed by the client count MapSettings
		/// reports at that moment.
		/// </summary>
		public PlayerClient[] clients = new PlayerClient[MapSettings.GetInstance().clientCount];
		
		public ShipPlanetRouter router;
		
		public ShipPlanetConflictResolve resolver;
		
		public ArrayList factions;
		
		protected GameController()
		{
			
		}
		
		/// <summary>
		/// Clears the shared singletons so the next game does not inherit the previous map, routes
		/// or colour animations.
		/// </summary>
		public static void ResetGame()
		{
			GalaxyMap.ResetInstance();
			ShipPlanetRouter.ResetInstance();
			ColorAnimator.ResetInstance();
		}
	}
}
