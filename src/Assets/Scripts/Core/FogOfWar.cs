/*
 * Keeps the player's view of the galaxy at three levels by moving planets, routes, buildings and
 * fleets between the fully visible, semi-visible and invisible layers and queuing matching fog
 * colour masks. Start takes the player's faction from the GameController on the same object, lays
 * out the opening fog and subscribes to planet, observer and fleet-built events. The handlers then
 * keep layers current as planets change owner, buildings appear and observers see or lose objects.
 * planetStates holds each planet's lasting level, while objectObservationStates counts the
 * observers that currently see each object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceHostCostToCost {
	public class FogOfWar : MonoBehaviour {
        /// <summary>
        /// The lasting visibility of a planet, apart from whether an observer sees it now;
        /// UnobserveGameObject falls back to it.
        /// </summary>
        private enum PlanetState { OWNED, DISCOVERED, UNDISCOVERED };

        private GalaxyMap map;
		private Faction playerFaction;
		private ShipPlanetRouter shipPlanetRouter;

		/// <summary>
		/// Maps the instance ID of a seen object to how many observers currently see it; an entry
		/// exists only while that count is above zero.
		/// </summary>
		private Dictionary<int, int> objectObservationStates = new Dictionary<int, int>();
        /// <summary>
        /// Sized from MapSettings when the component is constructed, before Start. Every entry
        /// starts as OWNED, the enum's first value, until InitializePlanetFOW assigns it.
        /// </summary>
        private PlanetState[] planetStates = new PlanetState[MapSettings.GetInstance().planetCount];

		// Use this for initialization
		void Start () {
			GameController gameController = this.gameObject.GetComponent<GameController>();
			this.playerFaction = gameController.playerClient.faction;
			this.map = GalaxyMap.getInstance();
			this.InitializePlanetFOW();

			// Fleets created after Start reach RegisterFleetObservation through this event.
			FleetFactory.getInstance().FleetBuiltEvent += RegisterFleetObservation;
			shipPlanetRouter = ShipPlanetRouter.getInstance();
		}

		void OnDestroy () {
			FleetFactory.getInstance().FleetBuiltEvent -= RegisterFleetObservation;
		}
		
		// Update is called once per frame
		void Update () {
			// Every frame, each fleet of the player's faction is put back on the fully visible
			// layer, so the player's own fleets stay shown whatever the observers report.
			System.Collections.ArrayList fleets = shipPlanetRouter.fleets;
			
			for (int i = 0;i<fleets.Count;i++) {
				Fleet fleet = (Fleet)fleets[i];
				if (fleet.faction.playerIndex.Equals(playerFaction.playerIndex)) {
					LayerUtil.ChangeLayerOfHierarchy(LayerSettings.FULLY_VISIBLE_LAYER, fleet.gameObject, LayerSettings.IGNORE_RAYCAST);
				}
			}
		}

		/**
		 * Initializes the planet FOW. Player's planets will be LAYER_3. If the planet is adjacent to a player's owned
         * planet, it will be LAYER_2 (discovered), else it will be LAYER_1 (undiscovered). 
		 */
		private void InitializePlanetFOW () {
			// The home planet is taken as the planet whose array index equals the player's index;
			// its collider is enabled, and it is shown and marked OWNED.
			Planet ownedPlanet = map.planets[playerFaction.playerIndex];
			ownedPlanet.GetComponentInChildren<BoxCollider>().enabled = true;
			LayerUtil.ChangeLayerOfHierarchy(LayerSettings.FULLY_VISIBLE_LAYER, ownedPlanet.gameObject, LayerSettings.IGNORE_RAYCAST);
            planetStates[playerFaction.playerIndex] = PlanetState.OWNED;

			// Every planet, the home one included, gets its faction-change, building and observer
			// handlers before the home planet is skipped for layering.
			for (int i=0; i<map.planets.Length; i++) {
				/* 
                 * Register planet faction changed event.
                 * Register observed events on all planet's observers (for when fleets going thru their vision ray)
                 */
				map.planets[i].PlanetFactionChange += UpdatePlanetFOW;
                map.planets[i].BuildingDevEvent += UpdateBuildingFOW;
				map.planets[i].gameObject.GetComponentInChildren<Observer>().ObservedObjectEvent
                    += HandleObservedObjectEvent;
				map.planets[i].gameObject.GetComponentInChildren<Observer>().UnobservedObjectEvent += HandleUnobservedObjectEvent;

				if (i.Equals(playerFaction.playerIndex)) {
					continue;
				}

				//If it is adjacent to player's planet, will be override to LAYER_2, else it will be LAYER_1, includes player's other planets.
				if (this.map.mapRoutes[playerFaction.playerIndex,i]>0) {
					LayerUtil.ChangeLayerOfHierarchy(LayerSettings.SEMI_VISIBLE_LAYER, map.planets[i].gameObject, LayerSettings.IGNORE_RAYCAST);
                    planetStates[i] = PlanetState.DISCOVERED;
					ColorAnimatorUtil.DescendingSetNextColorMask(map.planets[i].gameObject, Fog.SEMI_FOG);
				} else {
					LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, map.planets[i].gameObject, LayerSettings.IGNORE_RAYCAST);
					planetStates[map.planets[i].id] = PlanetState.UNDISCOVERED;
					ColorAnimatorUtil.DescendingSetNextColorMask(map.planets[i].gameObject, Fog.FULL_FOG);
				}
				ColorAnimatorUtil.DescendingColorAnimatorAdvanceInstantly(map.planets[i].gameObject, true);
				
				//routes that do not touch the player's planet start as LAYER_1
				for (int j = i; j < map.planets.Length; j++) {
					if (i.Equals(playerFaction.playerIndex) || j.Equals(playerFaction.playerIndex)) {
						continue;
					}
					if (this.map.mapRoutes[i,j]>0) {
						LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, map.mapRouteList[i,j].RouteObject, LayerSettings.IGNORE_RAYCAST);
					}
				}
			}
		}

        /// <summary>
        /// Only the exact FleetBuiltEventArgs type is accepted; other args, or a null sender, leave
        /// the fleet unregistered.
        /// </summary>
        private void RegisterFleetObservation(object sender, EventArgs e) {
            Fleet fleet = null;
            if (e.GetType() == typeof(FleetFactory.FleetBuiltEventArgs)) {
                fleet = ((FleetFactory.FleetBuiltEventArgs)e).BuiltFleet;
            }

            if (sender == null || fleet == null) {
                return;
            }

			// Only the player's own fleets get their Observer wired to the counting handlers, so
			// the observers of enemy fleets reveal nothing.
			if (fleet.faction.playerIndex.Equals(playerFaction.playerIndex)) {
				Observer observer = fleet.gameObject.GetComponentInChildren<Observer>();
                observer.ObservedObjectEvent += HandleObservedObjectEvent;
				observer.UnobservedObjectEvent += HandleUnobservedObjectEvent;
			}
        }

        //Registered in Observer
        private void HandleObservedObjectEvent(object sender, EventArgs e) {
            // The first observation of an object creates its entry and reveals it; later ones only
            // raise the count. For example, two planets seeing one enemy fleet give a count of 2
            // and a single reveal.
            GameObject observed = ((Observer.ObservedObjectEventArgs)e).ObservedObject;
            if (observed == null) {
				return;
			}

			int numOfWatchers;
            if (objectObservationStates.TryGetValue(observed.GetInstanceID(), out numOfWatchers)) {
                objectObservationStates[observed.GetInstanceID()] = numOfWatchers + 1;
            } else {
                numOfWatchers = 1;
                objectObservationStates.Add(observed.GetInstanceID(), numOfWatchers);
                ObserveGameObject(observed);
            }
        }

        //Registered in Observer
        private void HandleUnobservedObjectEvent(object sender, EventArgs e) {
            // Continuing the example, the first loss leaves a count of 1 and the fleet stays
            // visible; the second removes the entry and hides it. An object with no entry is
            // returned to fog at once.
            GameObject unobserved = ((Observer.UnobservedObjectEventArgs)e).UnobservedObject;
            if (unobserved == null) {
                return;
            }

			int numOfWatchers;
            if (objectObservationStates.TryGetValue(unobserved.GetInstanceID(), out numOfWatchers)) {
                numOfWatchers--;
                objectObservationStates[unobserved.GetInstanceID()] = numOfWatchers;
                if (numOfWatchers == 0)
                {
                    UnobserveGameObject(unobserved);
                    objectObservationStates.Remove(unobserved.GetInstanceID());
                }
            }
            else {
                UnobserveGameObject(unobserved);
            }
        }

        /// <summary>
        /// Objects already on the fully visible layer are skipped, so their two-second fade to no
        /// fog is not restarted.
        /// </summary>
        private void ObserveGameObject(GameObject observed) {
            if (observed.layer != LayerSettings.FULLY_VISIBLE_LAYER) {
                LayerUtil.ChangeLayerOfHierarchy(LayerSettings.FULLY_VISIBLE_LAYER, observed, LayerSettings.IGNORE_RAYCAST);
                ColorAnimatorUtil.DescendingSetNextColorMask(observed, Fog.NO_FOG);
                ColorAnimatorUtil.DescendingColorAnimatorAdvance(observed, 2f, true);
            }
        }

        private void UnobserveGameObject(GameObject unobserved) {
			// Objects without a Planet component are hidden under full fog. Planets return to the
			// layer and mask of their recorded planetStates, so an owned or discovered planet
			// never drops to full fog here; either way the fade then takes 2 seconds.
			if (unobserved.GetComponent<Planet>()==null) {
				LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, unobserved, LayerSettings.IGNORE_RAYCAST);
				ColorAnimatorUtil.DescendingSetNextColorMask(unobserved, Fog.FULL_FOG);
			} else {
				Planet p = unobserved.GetComponent<Planet>();
				switch (planetStates[p.id]) {
					case PlanetState.OWNED:
						LayerUtil.ChangeLayerOfHierarchy(LayerSettings.FULLY_VISIBLE_LAYER, unobserved, LayerSettings.IGNORE_RAYCAST);
						ColorAnimatorUtil.DescendingSetNextColorMask(unobserved, Fog.NO_FOG);
						break;
				
					case PlanetState.DISCOVERED:
						LayerUtil.ChangeLayerOfHierarchy(LayerSettings.SEMI_VISIBLE_LAYER, unobserved, LayerSettings.IGNORE_RAYCAST);
						ColorAnimatorUtil.DescendingSetNextColorMask(unobserved, Fog.SEMI_FOG);
						break;
				
					case PlanetState.UNDISCOVERED:
						LayerUtil.ChangeLayerOfHierarchy(LayerSettings.INVISIBLE_LAYER, unobserved, LayerSettings.IGNORE_RAYCAST);
						ColorAnimatorUtil.DescendingSetNextColorMask(unobserved, Fog.FULL_FOG);
						break;
				}
			}
			ColorAnimatorUtil.DescendingColorAnimatorAdvance(unobserved, 2f, true);
		}

		/**
		 * This function is registered in Planet.BuildingDevEvent, it will change building layer to the pararent planet layer when
		 * the planet is built.
		 */
		private void UpdateBuildingFOW(object sender, EventArgs e) {
			Planet parentPlanet = null;
            GameObject buildingObj = null;
            // Both the sender and the args must be exactly these types; otherwise the handler
            // returns without change.
            if (sender.GetType() == typeof(Planet)) {
                parentPlanet = (Planet)sender;
                if (e.GetType() == typeof(Planet.BuildingDevEventArgs)) {
                    buildingObj = ((Planet.BuildingDevEventArgs)e).BuildingObj;
                }
            }

			if (parentPlanet == null || buildingObj == null) {
				return;
			}
			
			// The building copies whatever layer its planet is on, and the switch picks the
			// matching mask, which is applied instantly. A planet on any other layer still changes
			// the building's layer but queues no new mask.
			LayerUtil.ChangeLayerOfHierarchy(parentPlanet.gameObject.layer, buildingObj, LayerSettings.IGNORE_RAYCAST);
			switch (parentPlanet.gameObject.layer) {
				case LayerSettings.FULLY_VISIBLE_LAYER:
                    ColorAnimatorUtil.DescendingSetNextColorMask(buildingObj, Fog.NO_FOG);
					break;
				
				case LayerSettings.SEMI_VISIBLE_LAYER:
					ColorAnimatorUtil.DescendingSetNextColorMask(buildingObj, Fog.SEMI_FOG);
					break;
				
				case LayerSettings.INVISIBLE_LAYER:
					ColorAnimatorUtil.DescendingSetNextColorMask(buildingObj, Fog.FULL_FOG);
					break;
			}
			ColorAnimatorUtil.DescendingColorAnimatorAdvanceInstantly(buildingObj, true);
		}

		/**
		 *  This function is registered in Planet.PlanetFactionChange, it will change the planet layer and color gradually depends on 
		 * the status of the planet.
		 */
		private void UpdatePlanetFOW(object sender, EventArgs e) {
            Planet planet = null;
            Faction newOwnerFaction = null;
            if (sender.GetType() == typeof(Planet)) {
                planet = (Planet)sender;
                if (e.GetType() == typeof(Planet.PlanetFactionChangeEventArgs)) {
                    newOwnerFaction = ((Planet.PlanetFactionChangeEventArgs)e).NewOwnerFaction;
                }
            }

			if (planet == null || newOwnerFaction == null) {
				return;
			}

            // A faction change on a planet recorded as OWNED is not checked against the new owner:
            // the planet drops to DISCOVERED and the semi-visible layer, and its collider is
            // disabled.
            switch (planetStates[planet.id]) {
                case PlanetState.OWNED:
                    LayerUtil.ChangeLayerOfHierarchy(LayerSettings.SEMI_VISIBLE_LAYER, planet.gameObject, LayerSettings.IGNORE_RAYCAST);
                    planetStates[planet.id] = PlanetState.DISCOVERED;
					planet.GetComponentInChildren<BoxCollider>().enabled = false;
					ColorAnimatorUtil.DescendingSetNextColorMask(planet.gameObject, Fog.SEMI_FOG);
                    break;

                // A discovered or undiscovered planet changes only when the player is the new
                // owner. A capture by another faction leaves layer and state as they were, and
                // only the final fade call runs.
                case PlanetState.UNDISCOVERED:
                case PlanetState.DISCOVERED:
                    if (newOwnerFaction.playerIndex.Equals(playerFaction.playerIndex)) {
                        LayerUtil.ChangeLayerOfHierarchy(LayerSettings.FULLY_VISIBLE_LAYER, planet.gameObject, LayerSettings.IGNORE_RAYCAST);
                        planetStates[planet.id] = PlanetState.OWNED;
						planet.GetComponentInChildren<BoxCollider>().enabled = true;
						ColorAnimatorUtil.DescendingSetNextColorMask(planet.gameObject, Fog.NO_FOG);
						for (int i = 0; i < map.planets.Length; i++) {
							if (this.map.mapRoutes[planet.id,i] > 0) {//there is a route
								int layer = map.planets[i].gameObject.layer;
								if (layer.Equals(LayerSettings.INVISIBLE_LAYER)) {
									// An invisible neighbour that no observer counts goes to the
									// semi-visible layer with semi fog; one already counted keeps
									// its layer and gets the no-fog mask. Both become DISCOVERED,
									// while neighbours on other layers are left alone.
									if (!objectObservationStates.ContainsKey(map.planets[i].gameObject.GetInstanceID())) {
										LayerUtil.ChangeLayerOfHierarchy(LayerSettings.SEMI_VISIBLE_LAYER, map.planets[i].gameObject, LayerSettings.IGNORE_RAYCAST);
										ColorAnimatorUtil.DescendingSetNextColorMask(map.planets[i].gameObject, Fog.SEMI_FOG);
									} else {
										ColorAnimatorUtil.DescendingSetNextColorMask(map.planets[i].gameObject, Fog.NO_FOG);
									}
									
									planetStates[map.planets[i].id] = PlanetState.DISCOVERED;
									ColorAnimatorUtil.DescendingColorAnimatorAdvance(map.planets[i].gameObject, 2f, true);
								}
								
								// Hidden routes from the new planet become semi-visible, and both
								// their ends lerp from full fog to no fog over 2 seconds.
								if (map.mapRouteList[planet.id,i].RouteObject.layer.Equals(LayerSettings.INVISIBLE_LAYER)) {
									LayerUtil.ChangeLayerOfHierarchy(LayerSettings.SEMI_VISIBLE_LAYER, map.mapRouteList[planet.id,i].RouteObject);
									map.mapRouteList[planet.id,i].ColorLerpBothEnds(Fog.FULL_FOG, Fog.NO_FOG, 2f);
								}
							}
						}
					}
					break;
			}
			ColorAnimatorUtil.DescendingColorAnimatorAdvance(planet.gameObject, 2f, true);
		}
	}
}
