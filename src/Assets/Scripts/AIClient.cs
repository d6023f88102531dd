/*
 * Drives a computer player. Once more than 0.2 seconds of frame time have built up, it picks the
 * next planet it owns and scores every planet its owned planets touch. When the chosen planet
 * holds more ship materials than the best-scoring target has population, it raises a select on its
 * own planet and then a deselect on the target. The adjacency matrix and planet_map share indices,
 * and a faction playerIndex of -1 counts as neutral. The constructor fixes the scoring weights per
 * strategy, and all orders leave through the events inherited from PlayerClient.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SpaceHostCostToCost {

	public class AIClient : PlayerClient {

		public float fighters_to_send = 1f;
		/// <summary>
		/// Only zero versus nonzero matters here: a nonzero [i,j] makes planet j a neighbour of
		/// planet i, and both dimensions index planet_map.
		/// </summary>
		public float[,] adj_mat;
		public Planet[] planet_map;
		public float bombers_to_send;
		public float torpedos_to_send;
		public float scouts_to_send;
		public float destroyers_to_send;
		bool end = false;
		
		public int ai_strategy;

		//INFLUENCE SCORES
		public int MIN_SAFE_PLANETS_TO_DESELECT = 2;
		public int INFLUENCE_FOR_ADJ_NEUTRAL = 1;
		public int INFLUENCE_FOR_ADJ_ENEMY = 8;
		public int INFLUENCE_FOR_INC_SAFE_COUNT = 22;
		public int INFLUENCE_FOR_BEING_OWNED = -3;
		public int INFLUENCE_FOR_ATTACK_ENEMY = 3;
		public int INFLUENCE_FOR_ADJ_SELF = -1;

		public int indx = -1;
		float time = 0f;
		
		public AIClient(float[,] adj_mat_in, Planet[] planet_map_in, AIType ai_strat){
			adj_mat = adj_mat_in;
			planet_map = planet_map_in;
			if(ai_strat == AIType.DEFENSIVE){
				ai_strategy = 0;
			} else if(ai_strat == AIType.AGGRESIVE){
				ai_strategy = 1;
			} else {
				ai_strategy = 2;
			}
			setInfluenceValues();
		}
		
		public float getFighterAmount(){
			return fighters_to_send;
		}
		
		public float getBomberAmount(){
			return bombers_to_send;
		}
		
		void setInfluenceValues(){
			//INCREMENTALIST
			if(ai_strategy == 0){
				INFLUENCE_FOR_ADJ_NEUTRAL = 1;
				INFLUENCE_FOR_ADJ_ENEMY = 8;
				INFLUENCE_FOR_INC_SAFE_COUNT = 12;
				INFLUENCE_FOR_BEING_OWNED = -3;
				INFLUENCE_FOR_ATTACK_ENEMY = 3;
				INFLUENCE_FOR_ADJ_SELF = -1;
			} //AGGRESIVE
			else if(ai_strategy == 1){
				INFLUENCE_FOR_ADJ_NEUTRAL = 1;
				INFLUENCE_FOR_ADJ_ENEMY = 8;
				INFLUENCE_FOR_INC_SAFE_COUNT = 5;
				INFLUENCE_FOR_BEING_OWNED = -3;
				INFLUENCE_FOR_ATTACK_ENEMY = 7;
				INFLUENCE_FOR_ADJ_SELF = -1;
			} //BALANCED
			else if(ai_strategy == 2){
				INFLUENCE_FOR_ADJ_NEUTRAL = 4;
				INFLUENCE_FOR_ADJ_ENEMY = 8;
				INFLUENCE_FOR_INC_SAFE_COUNT = 8;
				INFLUENCE_FOR_BEING_OWNED = -3;
				INFLUENCE_FOR_ATTACK_ENEMY = 3;		
				INFLUENCE_FOR_ADJ_SELF = -1;
			}
		}

		public void doAIMove() {
			int count = 0;
			int sel_indx = -1;

			indx = indx+1;
			if (indx == planet_map.Length) {
				indx = 0;
			}
			// Takes the first owned planet from indx to the end of the array, without wrapping. If
			// none lies there, this call does nothing, and the next call starts one index further
			// on.
			for(int i = indx; i<planet_map.Length; i++) {
				if (planet_map[i].Faction.playerIndex == faction.playerIndex) {
					sel_indx = i;
					i = planet_map.Length;
				}
				count = count + 1;
				if (count>planet_map.Length+5) {
					end = true;
					i = planet_map.Length;
					return;
				}
			}

			if (sel_indx!=-1) {
				ArrayList reachable = new ArrayList();
				ArrayList safe_planets = new ArrayList();
				Dictionary<int, int> influence_map =  new Dictionary<int, int>();
				reachable = getReachablePlanets();
				safe_planets = getSafePlanets(reachable);
						
				foreach (int p in reachable) {
					int influ = checkInfluence(p, safe_planets.Count);
					influence_map.Add(p, influ);
				}

				if (safe_planets.Contains(sel_indx)) {
					useAllBuildingMat(sel_indx);
				}
			
				mergeAllFleets(sel_indx);
				int newIndx = getMaxInfluence(influence_map, sel_indx);
				
				// Sends ships only when a target exists, differs from the source, and the source's
				// shipMats exceed the target's pop, by raising select on the source and then
				// deselect on the target with no fleet list.
				if (newIndx != -1 && planet_map[sel_indx].resources.shipMats>planet_map[newIndx].resources.pop && sel_indx!=newIndx) {
					RaisePlayerPlanetSelect(planet_map[sel_indx]);
					RaisePlayerPlanetDeselect(planet_map[newIndx], null);
				}
			}
		}

		/// <summary>
		/// When the planet has more than one standing fleet, it asks to merge fleet slots 1 and 2,
		/// whatever the actual count.
		/// </summary>
		private void mergeAllFleets(int p) {
			if (planet_map [p].standingFleets.Count > 1) {
				ArrayList fleet_indexes = new ArrayList();
				fleet_indexes.Add(1);
				fleet_indexes.Add(2);
				RaisePlayerFleetMerge(fleet_indexes);
			}
		}

		/// <summary>
		/// Calls DevelopPlanet ten times, starting with SHIP_MAT and alternating with POPULATION,
		/// so five of each, always with STORAGE buildings.
		/// </summary>
		private void useAllBuildingMat(int p) {
			bool flip = false;
			for (int i = 0; i<10; i++) {
					
				if (flip) {
					planet_map[p].DevelopPlanet(DevType.POPULATION, BuildingType.STORAGE);
					flip = false;
				} else {
					planet_map[p].DevelopPlanet(DevType.SHIP_MAT, BuildingType.STORAGE);
					flip = true;
				}
			}
		}

		/// <summary>
		/// Because max_score starts at -1 and the test is strict, only scores of 0 or more can win,
		/// and ties go to the first key enumerated. It returns -1 when no key qualifies or the map
		/// holds only x.
		/// </summary>
		int getMaxInfluence(Dictionary<int, int> map, int x) {
			int max_score = -1;
			int max_indx = -1;
					
			int val = -1;
			foreach (int indx in map.Keys) {
				if (indx != x) {
					map.TryGetValue(indx, out val);
							
					if (val>max_score) {
						max_score = val;
						max_indx = indx;
					}
				}
			}	
			return max_indx;
		}

		/// <summary>
		/// Adds an ownership term, the safe-count bonus and one term per neighbour. Example with
		/// strategy 1: an enemy planet touching two neutrals and one owned planet, and gaining no
		/// safety, scores 7 + 1 + 1 - 1 = 8.
		/// </summary>
		int checkInfluence(int p, int safecount) {
			int score = 0;

			if (planet_map[p].Faction.playerIndex == faction.playerIndex) {
				score = score + INFLUENCE_FOR_BEING_OWNED;
			} else if (planet_map[p].Faction.playerIndex != -1) {
				score = score + INFLUENCE_FOR_ATTACK_ENEMY; 
			}
	
			if (wouldIncreaseSafeCount(p, safecount)) {
				score = score + INFLUENCE_FOR_INC_SAFE_COUNT;
						
			}
					 
			for (int i = 0; i<planet_map.Length; i++) {
				if (adj_mat[p, i]!=0) {
					if (planet_map[i].Faction.playerIndex == -1) {
						score = score + INFLUENCE_FOR_ADJ_NEUTRAL;
					} else if (planet_map[i].Faction.playerIndex != faction.playerIndex) {
						score = score+ INFLUENCE_FOR_ADJ_ENEMY;
					} else score = score + INFLUENCE_FOR_ADJ_SELF;
				}		
			}
			return score;
		}

		/// <summary>
		/// Counts the planets that would be safe if ind were owned. A planet counts when it is
		/// owned or is ind itself, and each of its neighbours is owned or is ind. Returns true only
		/// when that count exceeds the current safe count.
		/// </summary>
		bool wouldIncreaseSafeCount(int ind, int numofsafeplanets) {
			int new_count = 0;
			for (int i=0; i<planet_map.Length; i++) {
				bool safe = true;
				if (planet_map[i].Faction.playerIndex == faction.playerIndex || i == ind) {
					for (int j=0; j<planet_map.Length; j++) {
						if (adj_mat[i,j]!=0 && j!=ind && planet_map[j].Faction.playerIndex!=faction.playerIndex) {
							safe = false;
							j = planet_map.Length;
						}
					}
				} else {
					safe = false;
				}
				if (safe) {
					new_count = new_count + 1;
				}	
			}

			if (new_count > numofsafeplanets) {
				return true;
			} 
			return false;
		}

		ArrayList getSafePlanets(ArrayList list) {
			ArrayList safe_plan = new ArrayList();
			for (int i=0; i<list.Count; i++) {
				int p = (int)list[i];
				bool safe = true;
				for (int j=0; j<planet_map.Length; j++) {
					if (adj_mat[p,j]!=0 && planet_map[j].Faction.playerIndex!=faction.playerIndex) {
						safe = false;
						j = planet_map.Length;
					}
				}
				if (safe) {
					safe_plan.Add(p);
				}
			}
			return safe_plan;
		}

		/// <summary>
		/// Collects owned planets and all their neighbours once each, in first-seen order. Boxed
		/// ints compare by value, so Contains does catch duplicates.
		/// </summary>
		ArrayList getReachablePlanets(){
			ArrayList adj_p = new ArrayList();
			for (int i=0; i<planet_map.Length; i++) {
				if (planet_map[i].Faction.playerIndex==faction.playerIndex) {
					if (!adj_p.Contains(i)) {
						adj_p.Add(i);
					}
					for (int j=0; j<planet_map.Length; j++) {
						if (adj_mat[i,j]!=0 && !adj_p.Contains(j)) {
							adj_p.Add(j);
						}
					}
				}
			}
			return adj_p;
		}
		
		/// <summary>
		/// Makes one move once more than 0.2 s has passed and then resets to zero, so leftover time
		/// is dropped. After end is set, no further moves occur.
		/// </summary>
		public override void updateInput() {
			if (end==false) {
				time = time + Time.deltaTime;
				
				if (time>.2f) {
					time = 0f;
					doAIMove();
				}
			}
		}
		
	}
}
