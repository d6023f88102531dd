using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SpaceHostCostToCost {
	public class PlayerClientLocal : PlayerClient {
		MousePoint mousePoint;
		ArrayList selectedPlanets;
		Planet  selectedLeft;
		bool mergeKeyDown;
		bool mouseButtonDown, oldMouseButtonDown;
		
		public PlayerClientLocal() {
			mousePoint = MousePoint.getInstance();
			selectedPlanets = new ArrayList();
		}
		
		public override void updateInput() { //continously create orders as the player continues to interact with it
			
			//un-select planets if they are switched to another faction while we have it selected
			ArrayList clone = (ArrayList)selectedPlanets.Clone(); //so we have the same elements, but prevent collection changed exceptions
			if (selectedPlanets != null) {
				foreach(Planet p in clone) {
					if (p.Faction != faction) {
						RaisePlayerPlanetDeselect(p, null);
						selectedPlanets.Remove(p);
					}
				}
			}
			
			//determine whether to select another planet for transportation
			oldMouseButtonDown = mouseButtonDown;
			mouseButtonDown = Input.GetMouseButton(0);
			// Acts only on the frame the button goes down, not while it is held.
			if (mouseButtonDown && !oldMouseButtonDown) {
				
				Planet scd = mousePoint.getLeftSelectedPlanet();
				Debug.Log (selectedPlanets.Count);
				// Clicking empty space without LeftShift clears the whole selection. A null planet
				// in the deselect event stands for "none".
				if (scd == null && !Input.GetKey(KeyCode.LeftShift) && selectedPlanets.Count>0) { //select NO planet
					selectedPlanets = new ArrayList();
					RaisePlayerPlanetDeselect(null, null);
				}
				else if (scd != null && scd.Faction.playerIndex==faction.playerIndex && selectedPlanets.Count == 0) {
					selectedPlanets.Add(scd);
					RaisePlayerPlanetSelect(scd);
				} 
				else {
					// Shift or Ctrl toggles our own planets in and out of an existing selection.
					// With nothing selected, the click is ignored.
					if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.LeftControl)) {
						if (selectedPlanets.Count>0) {
							if (!selectedPlanets.Contains(scd)) {
								if(scd != null && scd.Faction == faction) { 
									selectedPlanets.Add(scd);
									RaisePlayerPlanetSelect(scd);
								}
							} 
							else {
								selectedPlanets.Remove(scd);
								RaisePlayerPlanetDeselect(scd, null);
							}
							
						} 
					}

					else if (selectedPlanets.Count>0 && !selectedPlanets.Contains(scd)){
						selectedPlanets = new ArrayList();

						ArrayList fleets = new ArrayList();
						if(Input.GetKey(KeyCode.Alpha1))
							fleets.Add(1);
						if(Input.GetKey(KeyCode.Alpha2))
							fleets.Add(2);
						if(Input.GetKey(KeyCode.Alpha3))
							fleets.Add(3);
						if(Input.GetKey(KeyCode.Alpha4))
							fleets.Add(4);
						if(fleets.Count == 0) fleets = null;
						
						RaisePlayerPlanetDeselect(scd, fleets);
					//If already selected one, and if clicking on another planet, deselect the one you clicked on, send a code message.
					}
					
				}
			}
			if(Input.GetKeyDown(KeyCode.F)) {
				if(!mergeKeyDown) {
					ArrayList fleets = new ArrayList();
					if(Input.GetKey(KeyCode.Alpha1))
						fleets.Add(1);
					if(Input.GetKey(KeyCode.Alpha2))
						fleets.Add(2);
					if(Input.GetKey(KeyCode.Alpha3))
						fleets.Add(3);
					if(Input.GetKey(KeyCode.Alpha4))
						fleets.Add(4);
					// Merging needs exactly two slot keys held.
					if(fleets.Count == 2) {
						RaisePlayerFleetMerge(fleets);
					}
				}
				mergeKeyDown = true;
			} else {
				mergeKeyDown = false;
			}
			
			if(Input.GetKeyDown(KeyCode.Alpha0)) {
				// Each press doubles the game speed with no upper limit here.
				Time.timeScale *= 2;
				mergeKeyDown = true;
			} else {
				mergeKeyDown = false;
			}
		}
	}
}
