/*
 * Builds fleet GameObjects through one lazily created FleetFactory. Each fleet is a root with a
 * kinematic, gravity-free Rigidbody and a child "Fleet Observer": a trigger sphere of radius 2 on
 * the ignore-raycast layer that carries an Observer. The fleet script is set up with an empty ship
 * list, an empty route queue and speed 2, and FleetBuiltEvent is raised. The flagship variant also
 * adds one flagship as a child and pushes the fleet onto its home planet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceHostCostToCost {
	public class FleetFactory {
		private static FleetFactory instance;
		private const float fleetSpeed = 2f;
		private const float observeRadius = 2f;

		/// <summary>
		/// Raised with the factory as sender and a FleetBuiltEventArgs that carries the new fleet.
		/// </summary>
		public event EventHandler FleetBuiltEvent;

		public class FleetBuiltEventArgs : EventArgs {
			private Fleet builtFleet;

			public FleetBuiltEventArgs(Fleet builtFleet) {
				this.builtFleet = builtFleet;
			}

			public Fleet BuiltFleet {
				get { return builtFleet; }
			}
		}

		private FleetFactory(){}
		public static FleetFactory getInstance(){
			if (instance == null) {
				instance = new FleetFactory();
			}
			return instance;
		}
		public Fleet buildStandard(Vector3 pos, Faction faction){
			GameObject obj = buildFleetObject(pos);
			obj.AddComponent<FleetBasic>();
			Fleet fleet = obj.GetComponent<FleetBasic>();
			initFleet(fleet, faction);
			// The standard fleet is announced while it still has no ships;
			// ShipPlanetRouter.BuildFleet adds its fighters after this returns.
			raiseFleetBuilt(fleet);
			return fleet;
		}
		public Fleet buildFlagShipFleet(Planet home, Faction faction){
			GameObject obj = buildFleetObject(home.transform.position);
			obj.AddComponent<FlagShipFleet>();
			Fleet fleet = obj.GetComponent<FlagShipFleet>();
			initFleet(fleet, faction);
			
			// The flagship is parented and listed before the event is raised, so listeners see the
			// fleet with its ship.
			Ship ship = ShipFactory.getInstance().buildFlagShip(faction);
			ship.transform.position = obj.transform.position;
			ship.transform.parent = obj.transform;
			fleet.ships.Add(ship);
			
			raiseFleetBuilt(fleet);
			home.PushFleet(fleet);
			return fleet;
		}
		private GameObject buildFleetObject(Vector3 pos){
			GameObject obj = new GameObject("Fleet");
			obj.transform.position = pos;
			obj.AddComponent<Rigidbody>();
			// Kinematic and without gravity, the fleet stays where its transform puts it;
			// ShipPlanetRouter.Update moves it by setting the position directly.
			obj.rigidbody.isKinematic = true;
			obj.rigidbody.useGravity = false;
			
			GameObject fleetObserver = new GameObject("Fleet Observer");
			fleetObserver.transform.position = pos;
			fleetObserver.transform.parent = obj.transform;
			fleetObserver.layer = LayerSettings.IGNORE_RAYCAST;
			fleetObserver.AddComponent<SphereCollider>();
			SphereCollider obsCollider = fleetObserver.GetComponent<SphereCollider>();
			obsCollider.isTrigger = true;
			obsCollider.radius = observeRadius;
			fleetObserver.AddComponent<Observer>();
			return obj;
		}
		private void initFleet(Fleet fleet, Faction faction){
			fleet.faction = faction;
			fleet.ships = new List<Ship>();
			fleet.planetRoute = new Queue<Planet>();
			fleet.speed = fleetSpeed;
		}
		private void raiseFleetBuilt(Fleet fleet){
			if (FleetBuiltEvent != null) {
				FleetBuiltEvent(this, new FleetBuiltEventArgs(fleet));
			}
		}
	}
}
