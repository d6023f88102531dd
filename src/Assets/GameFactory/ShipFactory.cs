/*
 * Builds ships from model prefabs loaded through Resources. Each builder instantiates a model,
 * adds a trigger BoxCollider and a kinematic Rigidbody, and attaches a Ship-derived component. It
 * sets the cost, ship attack, planet attack and a class index, from 0 for the scout up to 5 for
 * the flag ship. The five regular ships are moved, with their whole hierarchy, onto the invisible
 * layer. buildFlagShip picks its model from the faction type and leaves the layer unchanged.
 */
using UnityEngine;

namespace SpaceHostCostToCost { 
	public class ShipFactory {
		private ShipFactory(){}
		public static ShipFactory getInstance(){
			return new ShipFactory();
		}
		public Ship buildFighter(){
			//FIGHTERRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRRR
			GameObject obj = Object.Instantiate(Resources.Load("Models/Ships/Fighter/Fighter")) as GameObject;
			// Layer is set per GameObject and children do not inherit it, so the whole prefab
			// hierarchy is moved onto the invisible layer.
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, obj);
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			// A kinematic Rigidbody lets the trigger collider report trigger events while the ship
			// is moved by script rather than by physics. Kinematic bodies are not pulled by
			// gravity either way.
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.rigidbody.useGravity = false;
			
			// The component is added by its type name. The cast to Ship succeeds only if
			// ShipFighter derives from Ship, and the return looks up the same component again.
			obj.AddComponent("ShipFighter");
			Ship ship = (Ship)obj.GetComponent("ShipFighter");
			// Every regular ship costs (3, 0, 10). Only the fighter sets an explicit collider
			// size, 2 on each side.
			ship.resourceCost = new PlanetResources(3, 0, 10);
			ship.shipAttack = 7;
			ship.planetAttack = 3;
			ship.classIndex = 1;
			
			return (Ship)obj.GetComponent("ShipFighter");
		}
		public Ship buildTorpedo(){
			//LACUNAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA
			GameObject obj = Object.Instantiate(Resources.Load("Models/Ships/Lacuna/Lacuna")) as GameObject;
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, obj);
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.rigidbody.useGravity = false;
			obj.AddComponent<ShipBasic>();
			ShipBasic ship = obj.GetComponent<ShipBasic>();
			ship.resourceCost = new PlanetResources(3, 0, 10);
			ship.shipAttack = 7;
			ship.planetAttack = 3;
			ship.classIndex = 3;
			return ship;
		}
		public Ship buildDestroyer(){
			//VASTOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO
			GameObject obj = Object.Instantiate(Resources.Load("Models/Ships/Vastus/Vastus")) as GameObject;
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, obj);
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.AddComponent<ShipBasic>();
			ShipBasic ship = obj.GetComponent<ShipBasic>();
			ship.resourceCost = new PlanetResources(3, 0, 10);
			ship.shipAttack = 7;
			ship.planetAttack = 3;
			ship.classIndex = 4;
			return ship;
		}
		public Ship buildBomber(){
			//BOMBEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEER
			GameObject obj = Object.Instantiate(Resources.Load("Models/Ships/Bomber/Bomber")) as GameObject;
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, obj);
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.rigidbody.useGravity = false;
			
			obj.AddComponent("ShipBomber");
			Ship ship = (Ship)obj.GetComponent("ShipBomber");
			ship.resourceCost = new PlanetResources(3, 0, 10);
			// The bomber swaps the fighter's numbers: 3 against ships and 7 against planets.
			ship.shipAttack = 3;
			ship.planetAttack = 7;
			ship.classIndex = 2;
			
			return (Ship)obj.GetComponent("ShipBomber");
		}
		public Ship buildScout(){
			//SCOUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUUT
			GameObject obj = Object.Instantiate(Resources.Load("Models/Ships/Scout/Scout")) as GameObject;
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, obj);
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.AddComponent<ShipBasic>();
			ShipBasic ship = obj.GetComponent<ShipBasic>();
			ship.resourceCost = new PlanetResources(3, 0, 10);
			ship.shipAttack = 3;
			ship.planetAttack = 1;
			ship.classIndex = 0;
			return ship;
		}
		//flag ships here for each faction
		public FlagShip buildFlagShip(Faction faction) {
			GameObject obj;
			
			// CRIXUS, GILGAMECS and BELIEBER each load their own flag-ship model; any other
			// faction type gets an empty GameObject with no model.
			switch(faction.type) {
			case FactionType.CRIXUS:
				obj = Object.Instantiate(Resources.Load("Models/Ships/Flag Ships/Orator/Orator")) as GameObject;
				break;
			case FactionType.GILGAMECS:
				obj = Object.Instantiate(Resources.Load("Models/Ships/Flag Ships/Clades/Clades")) as GameObject;
				break;
			case FactionType.BELIEBER:
				obj = Object.Instantiate(Resources.Load("Models/Ships/Flag Ships/Mentula/Mentula")) as GameObject;
				break;
			default:
				obj = new GameObject();
				break;
			}
			obj.AddComponent<BoxCollider>();
			obj.GetComponent<BoxCollider>().isTrigger = true;
			obj.AddComponent<Rigidbody>();
			obj.rigidbody.isKinematic = true;
			obj.AddComponent<FlagShip>();
			FlagShip ship = obj.GetComponent<FlagShip>();
			// The flag ship costs nothing, has 35 health and uses class index 5.
			ship.resourceCost = new PlanetResources (0, 0, 0);
			ship.health = 35;
			ship.shipAttack = 15;
			ship.planetAttack = 9001;
			ship.classIndex = 5;
			
			return ship;
		}
		
	}
}
