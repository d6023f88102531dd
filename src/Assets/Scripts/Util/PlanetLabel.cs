/*
 * Places a GUIText label in viewport space over a target transform and, while the L key is held,
 * fills it with the target planet's resources, growth, defence and id. The camera is chosen once
 * in Start: either the main camera or cameraToUse.
 */
using UnityEngine;

namespace SpaceHostCostToCost {
	[RequireComponent(typeof(GUIText))]
	public class PlanetLabel : MonoBehaviour {
		public Transform target;
		public bool clampToScreen = false;
		public Vector3 offset = Vector3.up;
		public float clampBorderSize = 0.05f;
		public bool useMainCamera = true;
		public Camera cameraToUse;
		
		private Camera cam;
		private Transform thisTransform;
		private Transform camTransform;

		// Use this for initialization
		void Start () {
			thisTransform = transform;

			if(useMainCamera) {
				cam = Camera.main;
			} else { 
				cam = cameraToUse;
			}

			camTransform = cam.transform;
		}
		
		// Update is called once per frame
		void Update () {
			updateGUIText();

			if(clampToScreen) {
				// Clamping works in camera space: z is forced to at least 1, so a target behind
				// the camera is projected in front. The viewport x and y are then clamped; with
				// the default border of 0.05, both stay between 0.05 and 0.95.
				var relativePosition = camTransform.InverseTransformPoint(target.position);
				relativePosition.z = Mathf.Max(relativePosition.z, 1.0f);
				thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(relativePosition+offset));
				thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1.0f-clampBorderSize),
				                                     Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1.0f-clampBorderSize), 
				                                     thisTransform.position.z);
			} else {
				thisTransform.position = cam.WorldToViewportPoint(target.position+offset);
			}
		}

		private void updateGUIText() {
			if(target != null) {
				GUIText guiText = gameObject.GetComponent<GUIText>();
				Planet targetPlanet = target.gameObject.GetComponent<Planet>();

				// The text is rebuilt on every frame the key is down and cleared otherwise; with
				// no target, it is left as it was.
				if(Input.GetKey(KeyCode.L)) {
					guiText.text = "(P:" + (int)targetPlanet.resources.pop + "/" + (int)targetPlanet.maxResources.pop + 
						" +"  + targetPlanet.GetEffectiveGrowthRate().pop + "),\n " + 
						"(B:" + (int)targetPlanet.resources.buildMats + "/" + (int)targetPlanet.maxResources.buildMats + 
						" +"  + targetPlanet.GetEffectiveGrowthRate().buildMats + "),\n " + 
						"(S:" +(int)targetPlanet.resources.shipMats + "/" + (int)targetPlanet.maxResources.shipMats + 
						" +"  + targetPlanet.GetEffectiveGrowthRate().shipMats + "), \n " +
						"(D:" + (int)targetPlanet.DefenseRating + "/" + (int)targetPlanet.MaxDefenseRating + 
						" +"  + targetPlanet.DefenseRepairRate + ")\n," +
						"id: " + targetPlanet.id;	
				} else {
					guiText.text = string.Empty;
				}
				
			}
		}
	}
}
