/*
 * Turns the mouse position into the Planet under the cursor by casting a ray from the main camera,
 * up to 500 units. The hit is kept in a field, which the getters read right after the cast.
 */
using UnityEngine;

namespace SpaceHostCostToCost {
	public class MousePoint {
		Planet selected = null;
		bool leftMouseButtonDown, oldLeftMouseButtonDown;
		bool rightMouseButtonDown, oldRightMouseButtonDown;
		RaycastHit hit;
		float castLength = 500f;
	
		/// <summary>
		/// Returns a fresh instance on each call, not a shared one.
		/// </summary>
		public static MousePoint getInstance(){
			return new MousePoint();
		}
		
		public Planet getLeftSelectedPlanet() {
			if (rayCastForPlanet()) {
				selected = hit.collider.gameObject.GetComponent<Planet>();
				return selected;
			} 
			else return null;
		}
		
		/// <summary>
		/// Returns a planet only while the right button is held.
		/// </summary>
		public Planet getRightSelectedPlanet() {
			Planet selected = null;
			oldRightMouseButtonDown = rightMouseButtonDown;
			rightMouseButtonDown = Input.GetMouseButton(1);
			
			if (rightMouseButtonDown && selected == null) {
				if (rayCastForPlanet()) {
					selected = hit.collider.gameObject.GetComponent<Planet>();
					return selected;
				}
			}
			return null;
		}
		private bool rayCastForPlanet() {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, castLength) && hit.collider.gameObject.GetComponent<Planet>()!=null) {
				return true;
			}
			return false;
		}
	}
}
