/*
 * Runs a local game against AI clients. Start creates one faction per client, gives human slots a
 * local input client and a flagship fleet at the planet with the same index, and gives the
 * remaining slots AI clients. Human events share one selection list and AI events share another;
 * both turn a release on a target planet into a routing order. Each frame advances the router,
 * checks for a winner and polls every client's input.
 */
using System.Collections;
using UnityEngine;

namespace SpaceHostCostToCost
{
	//is also server
	public class SinglePlayerGameController: GameController
	{
		private ArrayList playerOneSelected;
		private ArrayList AISelected;
		
		public SinglePlayerGameController()
		{
		}
		
		// Use this for initialization
		public void Start ()
		{
			MapSettings settings = MapSettings.GetInstance();
			factions = new ArrayList();
			
			
			for(int i=0;i<settings.clientCount;i++)
			{
				factions.Add(new Faction(i));
			}
			playerOneSelected = new ArrayList();
			AISelected = new ArrayList();
			map = GalaxyMap.getInstance();
			router = ShipPlanetRouter.getInstance();

			// Human players take slots 0 to playerCount-1, and slot c starts with a flagship fleet
			// at map.planets[c].
			for(int c=0;c<settings.playerCount;c++)
			{
				clients[c] = new PlayerClientLocal();
				((Faction)factions[c]).playerIndex = c;
				clients[c].faction = (Faction)factions[c];
				clients[c].faction.type = MapSettings.GetInstance().factionTypes[c];
				clients[c].PlayerPlanetSelect += this.HandlePlayerOnePlanetSelect;
				clients[c].PlayerPlanetDeselect += this.HandlePlayerOnePlanetDeselect;
				clients[c].PlayerBuildingSelect += this.HandlePlayerBuildingSelect;
				clients[c].PlayerFleetMerge += this.HandlePlayerFleetMerge;
				FleetFactory.getInstance().buildFlagShipFleet(map.planets[c], clients[c].faction);
	
			}
			// Slot 0 is treated as the local player for winning and losing.
			playerClient = clients[0];
			
			Debug.Log(settings.playerCount + " " + settings.clientCount);
			// The remaining slots up to clientCount are AI, e.g. playerCount 1 and clientCount 4
			// put AI in slots 1 to 3; AI clients get no building handler.
			for(int c=settings.playerCount; c<settings.clientCount;c++)
			{
				clients[c] = new AIClient(map.mapRoutes, map.planets, settings.aiTypes[c]);
				((Faction)factions[c]).playerIndex = c;
				clients[c].faction = (Faction)factions[c];
				clients[c].PlayerPlanetSelect += this.HandleAIPlanetSelect;
				clients[c].PlayerPlanetDeselect += this.HandleAIPlanetDeselect;
				clients[c].PlayerFleetMerge += this.HandleAIFleetMerge;
			}
			
			Camera.main.gameObject.AddComponent<GameEffects>();
			Camera.main.GetComponent<MapControl>().initialize();
			gameObject.AddComponent<FogOfWar>();
		}
		
		public void HandlePlayerBuildingSelect(int playerIndex, Planet planet, DevType dType, BuildingType bType)
		{
			if(playerIndex == planet.Faction.playerIndex)
			{
				planet.DevelopPlanet(dType, bType);
			}
		}
		
		// Update is called once per frame
		public void Update ()
		{
			router.Update();
			int winner = VictoryCondition();
			// Winner 0 is the local player, any other faction winning loads the Loser scene, and
			// -1 means play continues.
			if(winner == 0)
			{
				ResetGame();
				Debug.Log("AFTER RESET");
				Application.LoadLevel("Victory");
			}
			else
			if(winner > 0)
			{
				ResetGame();
				Application.LoadLevel("Loser");
			}
			//handle player input
			foreach(PlayerClient player in clients)
			{
				// Every client, human or AI, is polled each frame and reports through the handlers
				// wired in Start.
				player.updateInput();
			}
		}
		
		public void HandlePlayerOnePlanetSelect(Planet planet)
		{
			if(!playerOneSelected.Contains(planet))
			{
				playerOneSelected.Add(planet);
			}
		}
		
		public void HandlePlayerOnePlanetDeselect(Planet planet, ArrayList fleetIndeces)
		{		
			if(planet != null)
			{
				// Releasing on an unselected planet routes all selected fleets there; releasing on
				// a selected one just removes it.
				if(!playerOneSelected.Contains(planet))
				{
					Planet[] plist = (Planet[])playerOneSelected.ToArray(typeof(Planet));
					router.Route(plist, planet, fleetIndeces);	
					playerOneSelected = new ArrayList();
				}
				else
				{
					playerOneSelected.Remove(planet);
				}
			}
			else
			{
				playerOneSelected = new ArrayList();
			}
		}
		
		
		public void HandleAIPlanetSelect(Planet planet)
		{
			// No duplicate check, so AI selections are appended exactly as sent.
			AISelected.Add(planet);
		}
		
		public void HandleAIPlanetDeselect(Planet planet, ArrayList fleetIndeces)
		{		
			// Unlike the human handler, an AI release always routes, even onto a planet already in
			// its selection.
			if(planet != null)
			{
				Planet[] plist = (Planet[])AISelected.ToArray(typeof(Planet));
				router.Route(plist, planet, fleetIndeces);	
				AISelected = new ArrayList();
			}
			else
			{
				AISelected = new ArrayList();
			}
		}
		
		public void HandleAIFleetMerge(ArrayList fleetIndeces)
		{
			
			if(AISelected.Count > 0)
			{
				Planet[] plist = (Planet[])AISelected.ToArray(typeof(Planet));
				foreach(Planet p in plist)
				{
					p.MergeFleets(fleetIndeces);
				}
			}
		}
		
		public void HandlePlayerFleetMerge(ArrayList fleetIndeces)
		{
			
			if(playerOneSelected.Count > 0)
			{
				Planet[] plist = (Planet[])playerOneSelected.ToArray(typeof(Planet));
				foreach(Planet p in plist)
				{
					p.MergeFleets(fleetIndeces);
				}
			}
		}

		
		private int VictoryCondition()
		{
			// Returns -1 unless one faction owns every planet; if all planets have owner -1, the
			// result is also -1.
			int faction = map.planets[0].Faction.playerIndex;
			for(int i=0; i<map.planets.Length; i++)
			{
				if(map.planets[i].Faction.playerIndex != faction)
				{
					return -1;
				}
			}
			
			return faction;
		}
	}
}
