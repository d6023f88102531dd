/*
 * Spawns laser effects between moving fleets of different factions, in single-player games only;
 * with networking active, it only reads the player index and planets. Each frame, every ordered
 * pair of such fleets is tested, and a nearby pair may fire at random; handleLaserTerminate
 * destroys each laser when it ends.
 */
using System;
using UnityEngine;

namespace SpaceHostCostToCost {
    public class GameEffects : MonoBehaviour {

        private int playerIndex;
        GameController gameController;
        ShipPlanetRouter router;
        Planet[] planets;
        GameEffectsFactory effectFactory;

        /// <summary>
        /// The chance, per pair check, that a laser fires in each direction.
        /// </summary>
        private float propensity = 0.025f;

        // Use this for initialization
        void Start() { 
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
            if (Network.isServer || Network.isClient) {
                playerIndex = ((MultiPlayerGameController)gameController).playerIndex;
                planets = (Planet[])((MultiPlayerGameController)gameController).synchronizedPlanets.ToArray(typeof(Planet));
            } else {
                playerIndex = 0;
                planets = gameController.map.planets;
                // router is set only here, which matches Update reading it only outside networked
                // games.
                router = gameController.router;
            }
            effectFactory = GameEffectsFactory.getInstance();
        }

        // Update is called once per frame
        void Update() {
            if (!(Network.isClient || Network.isServer)) {
                foreach (Fleet fleet in router.fleets) {
                    if (!fleet.isStanding && fleet.planetRoute != null && fleet.planetRoute.Count > 0) {
                        foreach (Fleet fleet2 in router.fleets) {
                            if (!fleet2.isStanding && fleet2.planetRoute != null && fleet2.planetRoute.Count > 0 && fleet2.faction.playerIndex != fleet.faction.playerIndex) {
                                // The threshold is the mapRoutes value between the fronts of the
                                // two fleets' planetRoute queues; a value of 0 or less skips the
                                // pair.
                                float dist = gameController.map.mapRoutes[fleet.planetRoute.Peek().id, fleet2.planetRoute.Peek().id];
                                if (dist > 0 && (fleet.transform.position - fleet2.transform.position).magnitude < dist) {
                                    Debug.Log("firing laser on collision : " + fleet.planetRoute.Peek().id + "," + fleet2.planetRoute.Peek().id);
                                    // One roll serves both fleets: below 0.025 the first fleet's
                                    // laser fires, above 0.975 the second's, so at most one fires
                                    // per check, at 2.5% each. Pairs are visited in both orders,
                                    // so each pair gets two rolls a frame.
                                    float pr1 = UnityEngine.Random.Range(0f, 1f);
                                    if (pr1 < propensity) {
                                        Color color1 = FactionColorSettings.GetFactionColor(fleet.faction.playerIndex);
                                        Effect laser1 = effectFactory.createLaser(fleet.gameObject.transform, new Vector3(.25f, .25f, .25f), color1);
                                        laser1.gameObject.transform.position = fleet2.gameObject.transform.position;
                                        laser1.EffectTerminate += new SpaceHostCostToCost.HandleEffectTermination(handleLaserTerminate);
                                    }
                                    if (pr1 > 1 - propensity) {
                                        Color color2 = FactionColorSettings.GetFactionColor(fleet2.faction.playerIndex);
                                        Effect laser2 = effectFactory.createLaser(fleet2.gameObject.transform, new Vector3(.25f, .25f, .25f), color2);
                                        laser2.gameObject.transform.position = fleet.gameObject.transform.position;
                                        laser2.EffectTerminate += new SpaceHostCostToCost.HandleEffectTermination(handleLaserTerminate);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void handleLaserTerminate(Effect effect) {
            Debug.Log("laser terminated");
            // Destroying the object stops its Update, so EffectTerminate is not raised again for
            // it.
            Destroy(effect.gameObject);
        }
    }
}
