/*
 * Settles a fleet arriving at a planet: a fleet of the planet's own faction is pushed onto it, any
 * other attacks ship by ship until one captures it. Every attacking ship is spent except a class-5
 * flagship with health left; after a capture the survivors land, otherwise the whole fleet is
 * destroyed. When running as server, destruction and planet changes go over the network.
 */
using UnityEngine;
using System.Collections;

namespace SpaceHostCostToCost{
	public class ShipPlanetConflictResolve {
		private GameController gameController;
		
		private ShipPlanetConflictResolve () {
			gameController = GameObject.Find ("GameController").GetComponent<GameController>();
		}
		
		/// <summary>
		/// Builds a new instance on every call, so each one repeats the GameController lookup by
		/// object name.
		/// </summary>
		public static ShipPlanetConflictResolve getInstance () {
			return new ShipPlanetConflictResolve ();
		}
		
		public void Resolve (Fleet fleet, Planet planet) {
			bool attackPre = fleet.faction.playerIndex == planet.Faction.playerIndex;
			
			ArrayList destroyedShipIndeces = new ArrayList ();
			
			if (attackPre) {
				planet.PushFleet (fleet);
				Debug.Log ("PUSHED FLEET");
			} else {
				Debug.Log ("PLANET FLEET CONFLICT");
				
				foreach (Ship ship in fleet.ships ) {
					// Set by the previous ship's attack; once the planet is captured, the
					// remaining ships neither attack nor get removed.
					if (attackPre) {
						break;
					}
					attackPre = ShipPlanetAttack (ship, planet, fleet.faction);
					if (ship.classIndex == 5) {
						if (((FlagShip)ship).health <= 0) {
							destroyedShipIndeces.Add (ship);
						}
					} else {
						destroyedShipIndeces.Add (ship);
					}
				}
				if (attackPre) {
					foreach (Ship ship in destroyedShipIndeces) {
						fleet.ships.Remove (ship);
						if (Network.isServer) {
							Network.Destroy(ship.gameObject.networkView.viewID);
						} else {
							Object.Destroy (ship.gameObject);
						}
					}
					
					if (fleet.ships.Count > 0){
						planet.PushFleet (fleet);
					} else {
						if (Network.isServer) {
							Network.Destroy(fleet.gameObject.networkView.viewID);
						} else {
							Object.Destroy (fleet.gameObject);
						}
					}
				} else {
					if (Network.isServer) {
						Network.Destroy(fleet.gameObject.networkView.viewID);
					} else {
						Object.Destroy (fleet.gameObject);
					}
				}
		} 
	}
	
		private bool ShipPlanetAttack (Ship ship, Planet planet, Faction attackingFaction) {	
			// Capture happens when this ship's attack reaches the remaining defense, e.g. defense
			// 4 and attack 4 gives 0.
			if (planet.DefenseRating - ship.planetAttack <= 0) {
				//update the faction
				if (Network.isServer) {
					gameController.networkView.RPC ("changePlanetFaction", RPCMode.AllBuffered, planet.id, attackingFaction.playerIndex);
				} else {
					planet.Faction = attackingFaction;
				}
				return true;
			} 
			planet.DefenseRating -= ship.planetAttack;
			if (Network.isServer) {
				gameController.networkView.RPC ("setPlanetDefense", RPCMode.Others, planet.id, planet.DefenseRating);
			}
			// A surviving flagship takes a quarter of the reduced defense: defense 10 and attack 4
			// leave 6, costing 1.5 health.
			if (ship.classIndex == 5) {
				((FlagShip)ship).health -= (planet.DefenseRating * 0.25f);
			}
			return false;
		}
	
	}
}
