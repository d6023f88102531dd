/*
 * Assembles planet GameObjects. Each builder makes a sphere with a Planet component and gives
 * every DevType and building pair the same development costs, caps and bonuses. It then adds a
 * random spin, a child label, a tinted halo child, a disabled observer trigger box and a Buildings
 * child, and registers the planet with ColorAnimator. buildStandard makes a player-independent
 * planet whose material, size and growth rates come from SetPlanetType. buildHome makes a
 * fixed-size home world with full defense and a player-colored halo. Both return the planet
 * sitting at the origin.
 */
using UnityEngine;

namespace SpaceHostCostToCost {
	public class PlanetFactory {
		/// <summary>
		/// The constructor is private, and getInstance hands out a new factory on each call; the
		/// factory holds no fields, so any instance behaves the same.
		/// </summary>
		private PlanetFactory(){}
		public static PlanetFactory getInstance(){
			return new PlanetFactory();
		}
		/** Used only for player-independent planets via Level Builder*/
		public Planet buildStandard(){
			GameObject planet = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			planet.AddComponent<Planet>();
			Planet aPlanetScript = planet.GetComponent<Planet>();
			planet.transform.position = new Vector3(0, 0, 0);
			aPlanetScript.fleetSlots = 3;
			aPlanetScript.maxResources = new PlanetResources (30, 10, 50);
			// The same two cost objects are passed for all four development types, so every type
			// is charged alike: factory (10, 20, 0) and storage (5, 10, 0).
			PlanetResources factoryCost = new PlanetResources(10, 20, 0);
			PlanetResources storageCost = new PlanetResources(5, 10, 0);
			aPlanetScript.dev.SetDevelopmentCost(DevType.POPULATION, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.POPULATION, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.BUILD_MAT, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.BUILD_MAT, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.SHIP_MAT, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.SHIP_MAT, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.DEFENSE, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.DEFENSE, BuildingType.STORAGE, storageCost);
			// Every DevType and building pair gets the same level cap of 4, and the bonus below is
			// 0.1 for every pair as well.
			int maxLevel = 4;
			aPlanetScript.dev.SetDevelopmentCap(DevType.POPULATION, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.POPULATION, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.BUILD_MAT, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.BUILD_MAT, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.SHIP_MAT, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.SHIP_MAT, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.DEFENSE, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.DEFENSE, BuildingType.STORAGE, maxLevel);
			float percent = 0.1f;
			aPlanetScript.dev.SetDevelopmentBonus(DevType.POPULATION, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.POPULATION, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.BUILD_MAT, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.BUILD_MAT, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.SHIP_MAT, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.SHIP_MAT, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.DEFENSE, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.DEFENSE, BuildingType.STORAGE, percent);
			// Standard planets start with a defense rating of 0 against a base maximum of 50 and
			// repair at 0.25.
			aPlanetScript.BaseMaxDefenseRating = 50;
			aPlanetScript.DefenseRating = 0;
			aPlanetScript.DefenseRepairRate = 0.25f;
			
			// Random.Range with int arguments excludes the upper bound, so Range(0,2) returns 0 or
			// 1 and picks a sign of -1 or +1. Range(10, 40) gives 10 to 39, so a roll of 25 with
			// sign -1 gives a rotationRate of -25.
			int factor = -1;
			if (Random.Range(0,2) == 1) {
				factor = 1;
			}
			aPlanetScript.rotationRate = Random.Range(10, 40) * factor;
			GameObject label = new GameObject("PlanetLabel");
			label.AddComponent<PlanetLabel>();
			label.transform.parent = planet.transform;
			label.GetComponent<PlanetLabel>().target = planet.transform;
			// The planet gets a fresh Faction object, and its halo uses color index -1 rather than
			// a player index.
			aPlanetScript.Faction = new Faction();
			// SetPlanetType must run before the halo and observer sizes below, because it sets the
			// random localScale both are derived from. For example, scale 1.2 gives a halo of 1.92
			// and an observer box of 12.
			SetPlanetType (planet, out aPlanetScript.growthRates);
			Vector3 haloScale = planet.transform.localScale * 1.6f;
			Color haloColor = FactionColorSettings.GetFactionColor(-1);
			AddHalo(planet, haloScale, haloColor);
			// GetComponentInChildren searches the planet and its children, and only the halo child
			// made by AddHalo carries a PlanetHalo.
			aPlanetScript.halo = planet.GetComponentInChildren<PlanetHalo>();
			// The child trigger box sits on the ignore-raycast layer, starts disabled, carries an
			// Observer, and is sized at ten times the planet's scale.
			GameObject planetObserver = new GameObject("Planet Observatory");
			planetObserver.transform.position  = planet.transform.position;
			planetObserver.transform.parent = planet.transform;
			planetObserver.AddComponent<BoxCollider>();	
			planetObserver.layer = LayerSettings.IGNORE_RAYCAST;
			BoxCollider obsCollider = planetObserver.GetComponent<BoxCollider>();
			obsCollider.isTrigger = true;
			obsCollider.size = planet.transform.localScale * 10.0f;
			obsCollider.enabled = false;
			planetObserver.AddComponent<Observer>();
			// Reading renderer.material here gives the planet's own copy of the material chosen by
			// SetPlanetType, so ColorAnimator receives that type's base color. Called before
			// SetPlanetType, it would capture the primitive's default color instead.
			ColorAnimator.GetInstance().AddAnimation(planet, planet.renderer.material.GetColor("_Color"));
			// An empty child named Buildings is placed at the origin, which is also the planet's
			// center at this point.
			GameObject buildings = new GameObject("Buildings");
			buildings.transform.parent = aPlanetScript.transform;
			buildings.transform.position = new Vector3(0, 0, 0);
			return aPlanetScript;
		}
		/** used only for player planets in a level builder */
		public Planet buildHome(int playerIndex) {
			// Home worlds skip SetPlanetType, so the scale stays at the sphere's default of 1 and
			// growth is fixed at (2, 2, 2). Unlike buildStandard, no Faction is assigned here.
			GameObject planet = GameObject.CreatePrimitive(PrimitiveType.Sphere);
			planet.AddComponent<Planet>();
			Planet aPlanetScript = planet.GetComponent<Planet>();
			planet.transform.position = new Vector3(0, 0, 0);
			aPlanetScript.fleetSlots = 4;
			aPlanetScript.maxResources = new PlanetResources (40, 30, 40);
			aPlanetScript.growthRates = new PlanetResources (2, 2, 2);
			PlanetResources factoryCost = new PlanetResources(10, 20, 0);
			PlanetResources storageCost = new PlanetResources(5, 10, 0);
			aPlanetScript.dev.SetDevelopmentCost(DevType.POPULATION, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.POPULATION, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.BUILD_MAT, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.BUILD_MAT, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.SHIP_MAT, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.SHIP_MAT, BuildingType.STORAGE, storageCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.DEFENSE, BuildingType.FACTORY, factoryCost);
			aPlanetScript.dev.SetDevelopmentCost(DevType.DEFENSE, BuildingType.STORAGE, storageCost);
			int maxLevel = 4;
			aPlanetScript.dev.SetDevelopmentCap(DevType.POPULATION, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.POPULATION, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.BUILD_MAT, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.BUILD_MAT, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.SHIP_MAT, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.SHIP_MAT, BuildingType.STORAGE, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.DEFENSE, BuildingType.FACTORY, maxLevel);
			aPlanetScript.dev.SetDevelopmentCap(DevType.DEFENSE, BuildingType.STORAGE, maxLevel);
			float percent = 0.1f;
			aPlanetScript.dev.SetDevelopmentBonus(DevType.POPULATION, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.POPULATION, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.BUILD_MAT, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.BUILD_MAT, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.SHIP_MAT, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.SHIP_MAT, BuildingType.STORAGE, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.DEFENSE, BuildingType.FACTORY, percent);
			aPlanetScript.dev.SetDevelopmentBonus(DevType.DEFENSE, BuildingType.STORAGE, percent);
			// Home worlds start at full defense, with a rating of 100 that equals the base maximum
			// of 100, and repair at 0.3.
			aPlanetScript.BaseMaxDefenseRating = 100;
			aPlanetScript.DefenseRating = 100;
			aPlanetScript.DefenseRepairRate = 0.3f;
			int factor = -1;
			if (Random.Range(0,2) == 1) {
				factor = 1;
			}
			aPlanetScript.rotationRate = Random.Range(10, 40) * factor;
			Vector3 haloScale = planet.transform.localScale * 1.6f;
			// The halo takes the owning player's faction color; with the default scale of 1 it
			// measures 1.6 on each axis.
			Color haloColor = FactionColorSettings.GetFactionColor(playerIndex);
			AddHalo(planet, haloScale, haloColor);
			aPlanetScript.halo = planet.GetComponentInChildren<PlanetHalo>();
			GameObject label = new GameObject("PlanetLabel");
			label.AddComponent<PlanetLabel>();
			label.transform.parent = planet.transform;
			label.GetComponent<PlanetLabel>().target = aPlanetScript.transform;
			// The home material is set before ColorAnimator reads the color at the end, so the
			// animation starts from this material's color.
			Material mat = (Material)Resources.Load("Models/Texture/Materials/home", typeof(Material));
			planet.renderer.sharedMaterial = mat;
			
			GameObject planetObserver = new GameObject("Planet Observatory");
			planetObserver.transform.position  = planet.transform.position;
			planetObserver.transform.parent = planet.transform;
			planetObserver.AddComponent<BoxCollider>();
			planetObserver.layer = LayerSettings.IGNORE_RAYCAST;
			BoxCollider obsCollider = planetObserver.GetComponent<BoxCollider>();
			obsCollider.isTrigger = true;
			obsCollider.size = planet.transform.localScale * 10.0f;
			obsCollider.enabled = false;
			planetObserver.AddComponent<Observer>();
			ColorAnimator.GetInstance().AddAnimation(planet, planet.renderer.material.GetColor("_Color"));
			GameObject buildings = new GameObject("Buildings");
			buildings.transform.parent = aPlanetScript.transform;
			buildings.transform.position = new Vector3(0, 0, 0);
			return aPlanetScript;
		}
		/// <summary>
		/// Builds a cube with PlanetHalo and registers it with ColorAnimator under the given color.
		/// It then tints its own material copy, sizes it and parents it to the planet.
		/// </summary>
		private GameObject AddHalo(GameObject planet, Vector3 scale, Color color){
			//HALO
			GameObject halo = GameObject.CreatePrimitive(PrimitiveType.Cube);
			
			halo.name = "Halo";
			
			// Destroy takes effect at the end of the frame, so the collider still exists while the
			// rest of this method runs.
			Object.Destroy(halo.GetComponent<Collider>());
			
			halo.AddComponent<PlanetHalo>();
			ColorAnimator.GetInstance().AddAnimation(halo, color);
			Material mat = (Material)Resources.Load("Material/HaloMat", typeof(Material));
			halo.renderer.sharedMaterial = mat;

			halo.renderer.material.color = color;
			
			// Scale is set before parenting. Assigning transform.parent keeps the world scale, so
			// the halo stays at the size passed in, which is 1.6 times the planet's scale.
			halo.transform.localScale = scale;
			
			halo.transform.parent = planet.transform;
			// This sets the world position to zero, which lands on the planet's center only
			// because both builders keep the planet at the origin here.
			halo.transform.position = Vector3.zero;
			//END HALO
			return halo;
		}
		/// <summary>
		/// Random.Range(0,3) on ints returns 0, 1 or 2, choosing ice, desert or garden. Each type
		/// loads its material and raises a different growth component to 1.5. The default case
		/// keeps the out parameter assigned on every path, as C# requires.
		/// </summary>
		private void SetPlanetType(GameObject planet, out PlanetResources growth){
			int type = Random.Range (0,3);
			// The float overload of Random.Range includes both ends, so the uniform planet scale
			// falls between 0.8 and 1.3.
			float rand = Random.Range (0.8f, 1.3f);
			Material mat = null;
			switch(type){
			case 0:
				mat = (Material)Resources.Load("Models/Texture/Materials/ice", typeof(Material));
				growth = new PlanetResources(1, 1, 1.5f);
				break;
			case 1:
				mat = (Material)Resources.Load("Models/Texture/Materials/desert", typeof(Material));
				growth = new PlanetResources(1, 1.5f, 1);
				break;
			case 2:
				mat = (Material)Resources.Load("Models/Texture/Materials/garden", typeof(Material));
				growth = new PlanetResources(1.5f, 1, 1);
				break;
			default:
				growth = new PlanetResources(1, 1, 1);
				break;
			}
			planet.transform.localScale = new Vector3(rand, rand, rand);
			planet.renderer.sharedMaterial = mat;
			
		}
	}
}
