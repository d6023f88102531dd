/*
 * Moves fleets between planets along shortest routes. Route finds a path for each source with
 * Dijkstra over GalaxyMap.mapRoutes. It then either builds a new fighter fleet from the source's
 * resources or pops the chosen fleets off the source, and Send adds each fleet to the shared
 * fleets list. Each Update call steps every listed fleet toward the head of its route queue and
 * hands it to ShipPlanetConflictResolve when it reaches the last planet. As multiplayer server it
 * also sends fleet creation and each new waypoint to the other peers by RPC through the
 * GameController's NetworkView.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SpaceHostCostToCost{
	public class ShipPlanetRouter {
		private static ShipPlanetRouter instance;
		
		public ArrayList fleets = new ArrayList ();
		
		/// <summary>
		/// Captured once in the constructor; ResetInstance drops the router so the next getInstance
		/// picks up the current GalaxyMap.
		/// </summary>
		private GalaxyMap map;
		
		private ShipPlanetRouter () {
			map = GalaxyMap.getInstance ();
		}
		
		public static ShipPlanetRouter getInstance () {
			if (instance == null) {
				instance = new ShipPlanetRouter ();
			}
			return instance;
		}
		
		public static void ResetInstance () {
			instance = null;
		}
		
		/// <summary>
		/// fleetIndeces null means a new fleet is built from the source's resources; otherwise it
		/// holds 1-based fleet slot numbers to pop from each source.
		/// </summary>
		public void Route (Planet[] sources, Planet destination, ArrayList fleetIndeces) {
			foreach (Planet source in sources) {
				if (source == destination) {
					continue;
				}
				Queue<Planet> path = ShortestPath (source.id, destination.id);
				if (path == null) {
					Debug.Log ("no route from " + source.id + " to " + destination.id);
					continue;
				}
				
				if (fleetIndeces == null) {
					Fleet fleet = BuildFleet (source);
					if (fleet != null) {
						Send (fleet, path, destination);
					}
				} else {
					// The slots are sorted on a copy, so the caller's list keeps its order.
					// Highest first keeps lower slots valid while popping: slots {1, 3} pop index
					// 2, then index 0.
					ArrayList indeces = new ArrayList (fleetIndeces);
					indeces.Sort ();
					indeces.Reverse ();
					foreach (int index in indeces) {
						Fleet fleet = source.PopFleet (index - 1);
						if (fleet != null) {
							// Each fleet gets its own copy of the path, because Update dequeues
							// from it.
							Send (fleet, new Queue<Planet> (path), destination);
						}
					}
				}
			}
		}
		
		public void Update () {
			// Iterates over a copy because an arriving fleet is removed from fleets inside the
			// loop.
			foreach (Fleet fleet in new ArrayList (fleets)) {
				Planet next = fleet.planetRoute.Peek ();
				// At speed 2 and 20 ms frames the step is 0.04 units. A fleet closer than that
				// snaps onto the planet instead of overshooting it.
				float step = fleet.speed * Time.deltaTime;
				Vector3 toNext = next.transform.position - fleet.transform.position;
				
				if (toNext.magnitude <= step) {
					fleet.transform.position = next.transform.position;
					fleet.planetRoute.Dequeue ();
					if (fleet.planetRoute.Count == 0) {
						fleets.Remove (fleet);
						// The fleet leaves the list before the conflict is resolved, so it is not
						// moved again afterwards.
						ShipPlanetConflictResolve.getInstance ().Resolve (fleet, fleet.destination);
					} else {
						SendFleetTarget (fleet);
					}
				} else {
					fleet.transform.position += toNext.normalized * step;
				}
			}
		}
		
		private void Send (Fleet fleet, Queue<Planet> path, Planet destination) {
			fleet.planetRoute = path;
			fleet.destination = destination;
			fleets.Add (fleet);
			SendFleetTarget (fleet);
		}
		
		private void SendFleetTarget (Fleet fleet) {
			if (Network.isServer) {
				// Only the server sends this. The RPC is buffered, so later joiners also get each
				// fleet's current waypoint.
				GetController ().networkView.RPC ("setFleetTarget", RPCMode.OthersBuffered, fleet.networkView.viewID, fleet.planetRoute.Peek ().networkView.viewID);
			}
		}
		
		//a new fleet of as many fighters as the source can pay for, null when none
		private Fleet BuildFleet (Planet source) {
			// The probe fighter exists only to read the cost of one fighter and is destroyed at
			// once.
			Ship probe = ShipFactory.getInstance ().buildFighter ();
			PlanetResources cost = probe.resourceCost;
			Object.Destroy (probe.gameObject);
			if (!PlanetResources.Contains (source.resources, cost)) {
				return null;
			}
			
			Vector3 pos = source.transform.position;
			int playerIndex = source.Faction.playerIndex;
			Fleet fleet;
			if (Network.isServer) {
				MultiPlayerGameController controller = GetController ();
				controller.networkView.RPC ("makeFleet", RPCMode.AllBuffered, Network.AllocateViewID (), pos, Quaternion.identity, playerIndex);
				fleet = controller.buildingFleet;
				// Pays for fighters until the source can no longer afford one. For example,
				// resources for 3.5 fighters give 3 ships, and none at all returns null above. The
				// server sends one makeFleet, one makeShip per fighter paid for, then
				// clearCurrentFleet.
				while (PlanetResources.Contains (source.resources, cost)) {
					source.SendResources (cost);
					controller.networkView.RPC ("makeShip", RPCMode.AllBuffered, Network.AllocateViewID (), pos, Quaternion.identity, 1, playerIndex);
				}
				controller.networkView.RPC ("clearCurrentFleet", RPCMode.AllBuffered);
			} else {
				fleet = FleetFactory.getInstance ().buildStandard (pos, source.Faction);
				while (PlanetResources.Contains (source.resources, cost)) {
					Ship ship = ShipFactory.getInstance ().buildFighter ();
					source.SendResources (ship.resourceCost);
					ship.transform.position = pos;
					ship.transform.parent = fleet.transform;
					fleet.ships.Add (ship);
				}
			}
			return fleet;
		}
		
		//Dijkstra over the route distances, the planets after the source, null when unreachable
		private Queue<Planet> ShortestPath (int from, int to) {
			// Entries of mapRoutes above 0 are edges with that length. The search stops once the
			// target is picked. Example: routes 0–1 of 3, 1–2 of 4 and 0–2 of 10 give the path [1,
			// 2] from 0 to 2, at cost 7.
			int n = map.mapRoutes.GetLength (0);
			float[] dist = new float[n];
			int[] prev = new int[n];
			bool[] done = new bool[n];
			for (int i = 0; i < n; i++) {
				dist [i] = float.MaxValue;
				prev [i] = -1;
			}
			dist [from] = 0;
			
			for (int k = 0; k < n; k++) {
				int u = -1;
				for (int i = 0; i < n; i++) {
					if (!done [i] && dist [i] < float.MaxValue && (u == -1 || dist [i] < dist [u])) {
						u = i;
					}
				}
				if (u == -1 || u == to) {
					break;
				}
				done [u] = true;
				for (int v = 0; v < n; v++) {
					if (map.mapRoutes [u, v] > 0 && dist [u] + map.mapRoutes [u, v] < dist [v]) {
						dist [v] = dist [u] + map.mapRoutes [u, v];
						prev [v] = u;
					}
				}
			}
			if (dist [to] == float.MaxValue) {
				return null;
			}
			
			List<Planet> path = new List<Planet> ();
			// Walks the prev links back from the target, so the queue starts after the source and
			// ends at the destination.
			for (int v = to; v != from; v = prev [v]) {
				path.Insert (0, PlanetById (v));
			}
			return new Queue<Planet> (path);
		}
		
		private Planet PlanetById (int id) {
			if (Network.isServer) {
				// The server looks planets up in the controller's synchronized list by id;
				// otherwise it uses the map's own planets.
				return (Planet)GetController ().synchronizedPlanets [id];
			}
			return map.planets [id];
		}
		
		private MultiPlayerGameController GetController () {
			return GameObject.Find ("GameController").GetComponent<MultiPlayerGameController> ();
		}
	}
}
