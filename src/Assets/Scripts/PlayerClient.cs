/*
 * Base for anything that issues player orders. Subclasses poll input in updateInput and turn it
 * into events for planet select and deselect, building choice and fleet merge, which listeners
 * subscribe to.
 */
using UnityEngine;
using System.Collections;

namespace SpaceHostCostToCost {
	public abstract class PlayerClient 
	{
		public Faction faction;
		public abstract void updateInput();
		
		public event HandlePlayerPlanetSelect PlayerPlanetSelect;
		public event HandlePlayerPlanetDeSelect PlayerPlanetDeselect;
		public event HandlePlayerBuildingSelect PlayerBuildingSelect;
		public event HandleFleetMerge PlayerFleetMerge;
		
		/// <summary>
		/// Each Raise method invokes its event only when something is subscribed, so with no
		/// listener the order is dropped.
		/// </summary>
		protected virtual void RaisePlayerPlanetSelect(Planet p) { //called as a result of some humanish input event
			if (PlayerPlanetSelect != null) {
				PlayerPlanetSelect(p);
			}
		}
		
		protected virtual void RaisePlayerPlanetDeselect(Planet p, ArrayList fleetIndeces) { 
			if (PlayerPlanetDeselect != null) {
				PlayerPlanetDeselect(p, fleetIndeces);
			}
		}
		
		/// <summary>
		/// Logs before the subscriber check, so the message appears even when no one is listening.
		/// </summary>
		protected virtual void RaisePlayerFleetMerge(ArrayList fleetIndeces) { 
			Debug.Log ("player fleet merge!");
			if (PlayerFleetMerge != null) {
				foreach(int i in fleetIndeces)
					Debug.Log ("Merging fleet slot "+i);
				PlayerFleetMerge(fleetIndeces);
			}
		}
		public virtual void RaisePlayerBuildingSelect(int playerIndex, Planet p, DevType dType, BuildingType bType) { 
			if (PlayerBuildingSelect!= null) {
				PlayerBuildingSelect(playerIndex, p, dType, bType);
			}
		}
	}
}
