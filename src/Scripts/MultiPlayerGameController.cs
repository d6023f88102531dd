/*
 * Runs a networked match in which the host is the server. On the server, Start replaces each
 * generated planet with a networked copy through buffered RPCs, sends routes to clients and wires
 * the host's local input straight to handler methods; clients send their input through a
 * RemoteEventController. Integer planet arguments in the RPCs are positions in
 * synchronizedPlanets, which makePlanet fills in arrival order, so every peer must receive planets
 * in the same sequence. Fleets are built in a fixed order: makeFleet, then makeShip calls, then
 * clearCurrentFleet.
 */
using System.Collections;
using Debug = UnityEngine.Debug;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;
using Network = UnityEngine.Network;
using NetworkView = UnityEngine.NetworkView;
using NetworkViewID = UnityEngine.NetworkViewID;
using Transform = UnityEngine.Transform;
using GameObject = UnityEngine.GameObject;
using Component = UnityEngine.Component;
using Camera = UnityEngine.Camera;
using Color = UnityEngine.Color;
using Resources = UnityEngine.Resources;
using Application = UnityEngine.Application;
using RPCMode = UnityEngine.RPCMode;
using RPC = UnityEngine.RPC;
using NetworkStateSynchronization = UnityEngine.NetworkStateSynchronization;


namespace SpaceHostCostToCost
{

	//is also server
	public class MultiPlayerGameController: GameController
	{
		private NetworkManager networkManager;
		/// <summary>
		/// The fleet currently receiving makeShip calls; while it is null, makeShip does nothing.
		/// </summary>
		public Fleet buildingFleet;
		public RemoteEventController remoteEventController;
		/// <summary>
		/// Networked planets in creation order; a planet's list position is the number that every
		/// planet RPC uses for it.
		/// </summary>
		public ArrayList synchronizedPlanets = new ArrayList();
		ArrayList clientSelected = new ArrayList();
		/// <summary>
		/// Server only: one list of selected planets per player number, replaced with a fresh list
		/// after each routed order or clear.
		/// </summary>
		private ArrayList playerSelected;
		/// <summary>
		/// Server only: the last ship amount per player, overwritten on each deselect that names a
		/// planet (same for the four lists below).
		/// </summary>
		public ArrayList playerScoutAmount;
		public ArrayList playerFighterAmount;
		public ArrayList playerBomberAmount;
		public ArrayList playerTorpedoAmount;
		public ArrayList playerDestroyerAmount;
		public int playerIndex;
		/// <summary>
		/// The host's own selection, fed by local events rather than RPCs.
		/// </summary>
		private ArrayList playerOneSelected;
		
		
		public MultiPlayerGameController()
		{
		}
		

		// Use this for initialization
		void Start ()
		{
			MapSettings settings = MapSettings.GetInstance();
			networkManager = GameObject.Find("Network").GetComponent<NetworkManager>();
			

			factions = new ArrayList();
			// One faction per client slot, with its index equal to its position, so
			// factions[playerIndex] resolves owners in the RPCs below.
			for(int i=0;i<settings.clientCount;i++)
			{
				factions.Add(new Faction(i));
			}
			Debug.Log("Setting player index for client: " + networkManager.playerID);
			playerIndex = networkManager.playerID;
			if(Network.isServer)
			{
				map = GalaxyMap.getInstance(); //make sure map is generated before everythign else
				router = ShipPlanetRouter.getInstance(); //make sure router is created
			
			
			
				foreach(Planet planet in map.planets)
				{
					// A fresh view ID per planet lets every peer find the same planet object by
					// that ID later.
					NetworkViewID id = Network.AllocateViewID();
					Vector3 pos = planet.gameObject.transform.position;
					Quaternion rotation = planet.gameObject.transform.rotation;
					// Current resources are sent as zero; only growth rates and caps carry
					// generated values, packed as pop, build and ship materials in x, y and z.
					Vector3 res =new Vector3(0, 0, 0);
					Vector3 growthRates =new Vector3(planet.growthRates.pop,planet.growthRates.buildMats,planet.growthRates.shipMats);
					Vector3 maxResources =new Vector3(planet.maxResources.pop,planet.maxResources.buildMats,planet.maxResources.shipMats);
						
					// AllBuffered runs makePlanet on the server as well and replays it to clients
					// that connect later, so each peer builds its own copy.
					networkView.RPC("makePlanet", RPCMode.AllBuffered, id, pos, rotation,planet.id,planet.Faction.playerIndex);
					networkView.RPC ("setPlanetValues", RPCMode.AllBuffered, res, growthRates, maxResources, planet.id);
					// The generated planet is discarded; the copy made by makePlanet stands in its
					// place in synchronizedPlanets.
					GameObject.Destroy(planet.gameObject);
				}
			
			
				// Bounded by synchronizedPlanets.Count, which the makePlanet calls above have just
				// filled; j starts at i, so with 3 planets the pairs checked are (0,0), (0,1),
				// (0,2), (1,1), (1,2), (2,2).
				for(int i=0;i<synchronizedPlanets.Count;i++)
				{
					for(int j=i;j<synchronizedPlanets.Count;j++)
					{
						// OthersBuffered sends routes only to clients, including ones that join
						// later.
						if(map.mapRoutes[i,j]>0)
							networkView.RPC("makeRoute", RPCMode.OthersBuffered, i,j);
					}
				}
				
				
				playerSelected = new ArrayList();
				playerScoutAmount = new ArrayList();
				playerFighterAmount = new ArrayList();
				playerBomberAmount = new ArrayList();
				playerTorpedoAmount = new ArrayList();
				playerDestroyerAmount = new ArrayList();
				
				// The inclusive bound gives one more slot than there are connections, e.g. two
				// connections give three slots, indexed by player number.
				for(int i=0;i<=Network.connections.Length;i++)
				{
					playerSelected.Add(new ArrayList());
					playerScoutAmount.Add(new ArrayList());
					playerFighterAmount.Add(new ArrayList());
					playerBomberAmount.Add(new ArrayList());
					playerTorpedoAmount.Add(new ArrayList());
					playerDestroyerAmount.Add(new ArrayList());
				}
	
	
				// The host plays faction 0, and its input events go straight to the
				// HandlePlayerOne handlers instead of through RPCs.
				this.playerClient = new PlayerClientLocal();
				playerClient.faction = (Faction)factions[0];
				playerClient.PlayerPlanetSelect += this.HandlePlayerOnePlanetSelect;
				playerClient.PlayerPlanetDeselect += this.HandlePlayerOnePlanetDeselect;
				playerClient.PlayerBuildingSelect += this.HandlePlayerBuildingSelect;
				playerClient.PlayerFleetMerge += this.HandleFleetMerge;
			

				playerOneSelected = new ArrayList();


				Camera cam1 = Camera.main;

				cam1.gameObject.AddComponent<CameraController>();
			
			}
			if(Network.isClient)
			{
				// Client input goes through this controller, which is given this game controller
				// and the client's player id.
				remoteEventController = new RemoteEventController(this, networkManager.playerID);
			}
			Camera.main.GetComponent<MapControl>().initialize();
		}
		
		[RPC]
		void makePlanet(NetworkViewID viewId, Vector3 pos, Quaternion rotation, int id, int playerIndex)
		{
			Debug.Log("MAKE PLANET RPC");
			PlanetFactory f = PlanetFactory.getInstance();
			Planet planet;
			
			// A non-negative index builds that player's home planet and assigns its faction; -1
			// builds a standard planet with no faction assigned here.
			if(playerIndex>=0)
			{
				planet = f.buildHome(playerIndex);
				planet.Faction = (Faction)factions[playerIndex];
			}
			else
			{
				planet = f.buildStandard();
			}
	
			planet.gameObject.AddComponent<NetworkView>();
			NetworkView nView = planet.gameObject.GetComponent<NetworkView>();				
			nView.viewID = viewId;
			// The view serves only as an RPC and lookup target; no state is streamed automatically
			// (the same setup is used for ships and fleets).
			nView.stateSynchronization = NetworkStateSynchronization.Off;
			nView.observed = null;
			
			planet.gameObject.transform.position = pos;
			planet.gameObject.transform.rotation = rotation;
			
			planet.id = id;
			// Appending gives the planet its list position, which later RPCs use as its number.
			synchronizedPlanets.Add(planet);
			
			// Only the client whose home planet this is gets a camera controller; the host adds
			// its own in Start.
			if(Network.isClient && playerIndex==this.playerIndex)
			{
				Camera cam1 = Camera.main;

				cam1.gameObject.AddComponent<CameraController>();
				
			}
			if(Network.isClient)
				Camera.main.GetComponent<MapControl>().initialize();
				
		}
		
		[RPC]
		void setPlanetValues(Vector3 res, Vector3 growthRates, Vector3 maxResources, int id)
		{
			// id is a position in synchronizedPlanets, so makePlanet for this planet must already
			// have run on this peer.
			Planet p = (Planet)synchronizedPlanets[id];
			p.resources = new PlanetResources(res.x, res.y, res.z);
			p.growthRates = new PlanetResources(growthRates.x, growthRates.y, growthRates.z);
			p.maxResources = new PlanetResources(maxResources.x, maxResources.y, maxResources.z);
		
		}
		
		[RPC]
		void buildPlanetDevelopment(int planet, int dType)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.BuildDev((DevType)dType);
		}
		
		[RPC]
		void changePlanetFaction(int planet, int faction)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.Faction = (Faction)factions[faction];
		}
		
	
		[RPC]
		void enterPlanetFleetSlot(int planet, int fleetSlotValue, NetworkViewID fleetId)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			// The slot count is an absolute value sent by the server, not an increment.
			p.fullFleetSlots = fleetSlotValue;
			// The fleet is found by its network view ID, so makeFleet for that ID must already
			// have run here.
			NetworkView nView = NetworkView.Find(fleetId);
			nView.GetComponent<Fleet>().enterOrbit(p.gameObject);
	
		}
		
		[RPC]
		void leavePlanetFleetSlot(int planet, int fleetSlotValue, NetworkViewID fleetId)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.fullFleetSlots = fleetSlotValue;
			NetworkView nView = NetworkView.Find(fleetId);
			nView.GetComponent<Fleet>().leaveOrbit();
		}
		
		[RPC]
		void setPlanetResources(int planet, float pop, float build, float ship)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.resources = new PlanetResources(pop, build, ship);
		}
		
		[RPC]
		void setMaxPlanetResources(int planet, float pop, float build, float ship)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.maxResources = new PlanetResources(pop, build, ship);
		}
		
		[RPC]
		void setPlanetGrowthRates(int planet, float pop, float build, float ship)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.growthRates = new PlanetResources(pop, build, ship);
		}
		
		[RPC]
		void setPlanetDefense(int planet, float defenserating)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.DefenseRating = defenserating;
		}
		
		[RPC]
		void setPlanetDefenseRepair(int planet, float repair)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.DefenseRepairRate = repair;
		}
		
		[RPC]
		void setPlanetBaseDefense(int planet, float baseMax)
		{
			Planet p = (Planet)synchronizedPlanets[planet];
			p.BaseMaxDefenseRating = baseMax;
		}

		[RPC]
		void makeShip(NetworkViewID viewId, Vector3 pos, Quaternion rotation, int shipClass, int playerIndex)
		{
			// Ships are only accepted between makeFleet and clearCurrentFleet; outside that window
			// the call is ignored.
			if(buildingFleet!=null)
			{
				ShipFactory f = ShipFactory.getInstance();
				Ship ship = null;
				// shipClass 0 to 4 maps to scout, fighter, bomber, torpedo and destroyer.
				switch(shipClass)
				{
					case 0:
					ship = f.buildScout(); break;
					case 1:
					ship = f.buildFighter(); break;
					case 2:
					ship = f.buildBomber(); break;
					case 3:
					ship = f.buildTorpedo(); break;
					case 4:
					ship = f.buildDestroyer(); break;
					
				}
				
				ship.gameObject.transform.position = pos;
				ship.gameObject.transform.rotation = rotation;
				
				ship.gameObject.AddComponent<NetworkView>();
		
						
				NetworkView nView = ship.gameObject.GetComponent<NetworkView>();				
				nView.viewID = viewId;
				nView.stateSynchronization = NetworkStateSynchronization.Off;
				nView.observed = null;
			
				// Parenting to the fleet's transform makes the ship move with the fleet.
				ship.gameObject.transform.parent = buildingFleet.transform;

				buildingFleet.ships.Add(ship);
			}
		}
		
		[RPC]
		void makeFleet (NetworkViewID viewId, Vector3 pos, Quaternion rotation, int playerIndex)
		{
			FleetFactory f = FleetFactory.getInstance();
			Fleet fleet = f.buildStandard(pos, (Faction)factions[playerIndex]);
			fleet.gameObject.transform.position = pos;
			fleet.gameObject.transform.rotation = rotation;
			
			fleet.gameObject.AddComponent<NetworkView>();
			NetworkView nView = fleet.gameObject.GetComponent<NetworkView>();
			nView.stateSynchronization = NetworkStateSynchronization.Off;
			nView.observed = null;
			nView.viewID = viewId;
		
			// Later makeShip calls fill this fleet until clearCurrentFleet runs.
			buildingFleet = fleet;
		
		}
		
		[RPC]
		void setFleetTarget(NetworkViewID fleetViewId, NetworkViewID planetViewId)
		{
			NetworkView fleetView = NetworkView.Find(fleetViewId);
			NetworkView planetView = NetworkView.Find(planetViewId);
			Transform transformTarget = planetView.gameObject.transform;
			// The fleet only receives a target transform here; moving toward it is up to Fleet.
			fleetView.gameObject.GetComponent<Fleet>().networkTransformTarget = transformTarget;
		}
		
		[RPC]
		void clearCurrentFleet()
		{
			buildingFleet = null;
		}
		
		[RPC]
		void reparentShipToFleet(NetworkViewID newFleetId, NetworkViewID shipId)
		{
			NetworkView newFleetView = NetworkView.Find(newFleetId);
			NetworkView shipView = NetworkView.Find(shipId);
			Ship ship = shipView.gameObject.GetComponent<Ship>();
			// Only adds the ship to the new fleet; taking it out of its old fleet's list is done
			// by removeShipFromFleet.
			shipView.gameObject.transform.parent = newFleetView.gameObject.transform;
			newFleetView.gameObject.GetComponent<Fleet>().ships.Add(ship);
		}
		
		[RPC]
		void removeShipFromFleet(NetworkViewID fleetId, NetworkViewID shipId)
		{
			NetworkView fleetView = NetworkView.Find(fleetId);
			NetworkView shipView = NetworkView.Find(shipId);
			Ship ship = shipView.gameObject.GetComponent<Ship>();
			// Unparenting detaches the ship so it no longer follows the fleet's transform.
			shipView.gameObject.transform.parent = null;
			fleetView.gameObject.GetComponent<Fleet>().ships.Remove(ship);
		}
		
		[RPC]
		void makeRoute(int row, int column)
		{
			GameObject routeArrow = Instantiate(Resources.Load("Models/Path")) as GameObject;
			routeArrow.transform.position = new Vector3(0, 0, 0);
			// Route receives the arrow object, both endpoint planets by list position, and two
			// opaque white colors.
			Route route = new Route(routeArrow, 
			                                (Planet)synchronizedPlanets[row],
			                                (Planet)synchronizedPlanets[column],
			                                new Color(1, 1, 1, 1f), new Color(1, 1, 1, 1f));
		}
		
		[RPC]
		public void HandlePlayerPlanetSelect(int player, int planet)
		{
			Debug.Log("CLIENT PLANET SELECTED! ID: " + player);
			// The Contains check keeps a planet from being listed twice when a select is repeated.
			if(!((ArrayList)playerSelected[player]).Contains((Planet)synchronizedPlanets[planet]))
			{
				((ArrayList)playerSelected[player]).Add((Planet)synchronizedPlanets[planet]);
			}
		}
		
		[RPC]
		public void HandlePlayerPlanetDeselect(int player, int planet, int index1, int index2, int index3, int index4,
		                                       float scoutAmount, float fighterAmount, float bomberAmount, float torpedoAmount, float destroyerAmount)
		{	
			Debug.Log("CLIENT PLANET DESELECTED! ID: " + player);
			
			// A negative planet number clears the selection without routing or storing amounts.
			if(planet >= 0)
			{
				playerScoutAmount[player] = scoutAmount;
				playerFighterAmount[player] = fighterAmount;
				playerBomberAmount[player] = bomberAmount;
				playerTorpedoAmount[player] = torpedoAmount;
				playerDestroyerAmount[player] = destroyerAmount;
				
				// Releasing on a planet not yet selected sends fleets from every selected planet
				// to it; releasing on a selected planet only deselects it.
				if(!((ArrayList)playerSelected[player]).Contains((Planet)synchronizedPlanets[planet]))
				{
					ArrayList fleetIndeces = new ArrayList();
					// Positive flags become slot numbers, e.g. index1=5 and index3=1 give [1, 3];
					// with no flags the list becomes null and is passed on as null.
					if(index1 > 0) 
						fleetIndeces.Add(1);
					if(index2 > 0) 
						fleetIndeces.Add(2);
					if(index3 > 0) 
						fleetIndeces.Add(3);
					if(index4 > 0) 
						fleetIndeces.Add(4);
					if(fleetIndeces.Count == 0)
						fleetIndeces = null;
					Planet[] plist = (Planet[])((ArrayList)playerSelected[player]).ToArray(typeof(Planet));
					router.Route(plist, (Planet)synchronizedPlanets[planet], fleetIndeces);					
					playerSelected[player] = new ArrayList();
				}
				else
				{
					((ArrayList)playerSelected[player]).Remove((Planet)synchronizedPlanets[planet]);
				}
			}
			else
			{
				Debug.Log("clients deselected null planet");
				playerSelected[player] = new ArrayList();
			}
		}
	
		[RPC]
		public void HandleFleetMerge(int player, int index1, int index2, int index3, int index4)
		{
			Debug.Log("REMOTE FLEET MERGE");
			ArrayList fleetIndeces = new ArrayList();
			if(index1 > 0) 
				fleetIndeces.Add(1);
			if(index2 > 0) 
				fleetIndeces.Add(2);
			if(index3 > 0) 
				fleetIndeces.Add(3);
			if(index4 > 0) 
				fleetIndeces.Add(4);
			if(fleetIndeces.Count == 0)
				fleetIndeces = null;
			// Fleets are merged only on planets this player has selected.
			if(((ArrayList)playerSelected[player]).Count > 0)
			{
				Planet[] plist = (Planet[])((ArrayList)playerSelected[player]).ToArray(typeof(Planet));
				foreach(Planet p in plist)
				{
					p.MergeFleets(fleetIndeces);
				}
			}
		}
		
		
		[RPC]
		public void HandleRemotePlayerBuildingSelect(int player, int planet, int dType, int bType)
		{
			Debug.Log ("firing client building select"); 
			// Only the planet's owner may develop it; requests from other players are ignored.
			if(player == ((Planet)synchronizedPlanets[planet]).Faction.playerIndex)
			{
				((Planet)synchronizedPlanets[planet]).DevelopPlanet((DevType)dType, (BuildingType)bType);
			}
		}
	
		[RPC]
		public void gameFinished(int winner)
		{
			// The game state is reset before the result scene is chosen by comparing the winner
			// with this peer's player index.
			GameController.ResetGame();
			if(playerIndex == winner)
			{
				Application.LoadLevel("Victory");
			}
			else
			{
				Application.LoadLevel("Loser");	
			}
			Destroy(networkManager.gameObject);
			
			
		}
		
		//for host, since host doesn't use RPCs and uses the regular Event calls
		public void HandlePlayerOnePlanetSelect(Planet planet)
		{
			Debug.Log ("host player select");
			// The host's own select, with the same duplicate check as the RPC version.
			if(!playerOneSelected.Contains(planet))
			{
				playerOneSelected.Add(planet);
			}
		}
		
		public void HandlePlayerOnePlanetDeselect(Planet planet, ArrayList fleetIndeces)
		{		
			if(planet != null)
			{
				// Same toggle as the RPC handler: an unselected target receives the routed fleets,
				// and a selected one is just removed.
				if(!playerOneSelected.Contains(planet))
				{

					Planet[] plist = (Planet[])playerOneSelected.ToArray(typeof(Planet));
					
					Debug.Log("host player deselect");
					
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
		
		public void HandlePlayerBuildingSelect(int playerIndex, Planet planet, DevType dType, BuildingType bType)
		{
			// Owner check, as in HandleRemotePlayerBuildingSelect.
			if(playerIndex == planet.Faction.playerIndex)
			{
				planet.DevelopPlanet(dType, bType);
			}
		}
		
		public void HandleFleetMerge(ArrayList fleetIndeces)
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
		
		// Update is called once per frame
		void Update ()
		{
			if(Network.isServer)
			{
				// VictoryCondition returns -1 until one faction owns every planet.
				int winner = VictoryCondition();
				if(winner != -1)
				{
					networkView.RPC("gameFinished", RPCMode.AllBuffered, winner);
				}
				//host player controls
				this.playerClient.updateInput();
				router.Update();
			}
			if(Network.isClient)
			{
				// Clients only poll input here; game state reaches them through the RPCs above.
				remoteEventController.updateInput();
		
			
				
			}
		}
		
		private int VictoryCondition()
		{
			// Every planet is compared with planet 0's owner, e.g. owners [1, 1, 1] give 1 and [1,
			// 2, 1] give -1; if every planet has owner -1, the result is -1, the same as no
			// winner.
			int faction = ((Planet)synchronizedPlanets[0]).Faction.playerIndex;
			for(int i=0; i<synchronizedPlanets.Count; i++)
			{
				if(((Planet)synchronizedPlanets[i]).Faction.playerIndex != faction)
				{
					return -1;
				}
			}
			
			return faction;
		}
	}
}
