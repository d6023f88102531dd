/*
 * Represents a group of ships that either orbits a planet or travels. Each frame it colors and
 * counts newly added ships, resizes its observation sphere from the share of scouts, and either
 * circles its planet or faces its travel target; clients steer toward the networked target.
 * Planets call enterOrbit and leaveOrbit, and on the host sendShip and merge are sent to peers as
 * RPCs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SpaceHostCostToCost
{
	public abstract class Fleet : MonoBehaviour
	{
		public Faction faction;
		public Queue<Planet> planetRoute;
		public List<Ship> ships;
		public float speed;
		public bool isStanding;
		public Transform orbit;
		private GameController gameController;
		public Planet destination { get; set; }
		private int scoutCount;
		/// <summary>
		/// Settings for the observation radius and attack bonus; at most four scouts count toward
		/// the radius.
		/// </summary>
		private const float baseObserveRadius = 2f;
		private const int maxEffectiveScouts = 4;
		private const float maxFleetObserveRadius = 6f;
		private const float maxScoutBonus = 0.2f;
		public Transform networkTransformTarget;
		private int oldShipCount;
		protected float rotationRate;
		protected Vector3 rotationVector;

		public virtual void Start ()
		{
			Debug.Log("start: " + isStanding); 
			gameController = GameObject.Find("GameController").GetComponent<GameController>();
		}
		
		// Update is called once per frame
		public virtual void Update ()
		{
			if (Network.isClient && !isStanding)
			{
				// On a client, a travelling fleet moves toward the replicated target at speed
				// units per second.
				Vector3 netPos = networkTransformTarget.transform.position;
				Vector3 dir = (netPos - transform.position).normalized;

				transform.Translate(dir * speed * Time.deltaTime);
			}
			
			if (oldShipCount != ships.Count)
			{
				// Only ships added at the end since the last frame are counted as scouts
				// (classIndex 0) and colored. When the count falls, the loop does nothing.
				for (int i = oldShipCount; i < ships.Count; i ++) {
					if (ships[i].classIndex == 0) {scoutCount ++;}
					ships[i].gameObject.renderer.material.color = FactionColorSettings.GetFactionColor(faction.playerIndex);
				}
				if(ships.Count > 0)
				{
					int cappedScouts = Mathf.Clamp(scoutCount,0,maxEffectiveScouts);
					Debug.Log("scouts:" + (((float)cappedScouts/maxEffectiveScouts)*maxFleetObserveRadius * ((float)scoutCount/ships.Count) + baseObserveRadius));
					// Uses (capped scouts / 4) × 6 × (scouts / ships) + 2. For example, 2 scouts
					// among 8 ships gives 0.5 × 6 × 0.25 + 2 = 2.75.
					this.GetComponentInChildren<SphereCollider>().radius = (((float)cappedScouts/maxEffectiveScouts)*maxFleetObserveRadius * ((float)scoutCount/ships.Count) + baseObserveRadius);
				}
			}
			oldShipCount = ships.Count;

			if (isStanding)
			{
				Vector3 oldPos = gameObject.transform.position;
				// Circles the planet's center on the random axis, and each ship is turned to face
				// the direction it just moved.
				gameObject.transform.RotateAround(orbit.transform.position, rotationVector, rotationRate * Time.deltaTime);
				Vector3 direction = gameObject.transform.position - oldPos;
				foreach (Ship ship in ships) {
					if (ship != null) { ship.gameObject.transform.LookAt(ship.gameObject.transform.position + direction); }
				}
			} else {
				foreach (Ship ship in ships) {
					if (Network.isClient) { if (ship != null) {ship.gameObject.transform.LookAt(networkTransformTarget); } }
					else { 
						if (planetRoute.Count > 0) {
							ship.gameObject.transform.LookAt(planetRoute.Peek().transform);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Removes the ship with the highest shipAttack, taking the first one on a tie. If no
		/// ship's shipAttack is above 0, nothing is chosen and it returns null.
		/// </summary>
		public Ship sendShip ()
		{
			Ship shipRemoved = null;
			int maxShipAttack = 0;
			foreach (Ship ship in ships)
			{
				if (ship.shipAttack > maxShipAttack)
				{
					shipRemoved = ship;
					maxShipAttack = ship.shipAttack;
				}
			}
			if (ships.Remove(shipRemoved))
			{
				if (Network.isServer)
				{
					gameController.networkView.RPC("removeShipFromFleet", RPCMode.OthersBuffered, this.networkView.viewID, shipRemoved.networkView.viewID);
					shipRemoved.transform.parent = null;
				}
				if(shipRemoved.classIndex == 0){scoutCount--;}
				return shipRemoved;
			}
			return null;
		}
				
		/// <summary>
		/// Places the fleet 1.2 × the planet's x scale from its center in a random direction,
		/// orbiting on a random axis at 50 degrees per second, and clears the route.
		/// </summary>
		public void enterOrbit (GameObject planet)
		{
			rotationRate = 50;
			rotationVector = new Vector3(UnityEngine.Random.Range(-1f,1f),
			             UnityEngine.Random.Range(-1f,1f),
			             UnityEngine.Random.Range(-1f,1f));
			isStanding = true;
			Debug.Log("enterOrbit: " + isStanding);
			orbit = planet.transform;
			planetRoute = null;
			transform.position = orbit.transform.position + 
				1.2f * orbit.transform.localScale.x * new Vector3(UnityEngine.Random.Range(-1f,1f),
			                                    UnityEngine.Random.Range(-1f,1f),
			                                    UnityEngine.Random.Range(-1f,1f)).normalized;
		}
		
		public void leaveOrbit ()
		{
			rotationRate = 0;
			rotationVector = Vector3.zero;
			isStanding = false;
			Debug.Log("Leave: " + isStanding);
			// Moves the fleet back to the planet's center with no rotation. This needs orbit to be
			// set, so it must follow enterOrbit.
			transform.position = orbit.transform.position;
			transform.rotation = Quaternion.Euler(0, 0, 0);
			orbit = null;
		}
		
		public void merge(Fleet toMerge)
		{
			// Works from a copy so that removing ships from toMerge does not disturb the loop. The
			// emptied fleet object is not destroyed here.
			ArrayList _toMerge = new ArrayList(toMerge.ships);
			Debug.Log("fleet merge");
			foreach (Ship s in _toMerge)
			{
				toMerge.ships.Remove(s);
				if (Network.isServer)
				{
				    gameController.networkView.RPC("reparentShipToFleet",RPCMode.OthersBuffered,this.networkView.viewID,s.networkView.viewID);
				}
				s.transform.parent = transform;
				ships.Add(s);
			}
		}

		public float GetAttackBonus() {
			if (ships.Count <=0) {return 0;}
			// For example, 2 scouts among 8 ships gives 2 / 8 × 0.2 = 0.05.
			return (float)scoutCount / ships.Count * maxScoutBonus;
		}
		
	}
}
