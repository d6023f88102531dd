/*
 * Controls the main camera over the galaxy, whose planets lie on the z = 0 plane and are viewed
 * from negative z. Start centres the camera over the local player's home planet and sizes speed
 * and height limits from the map bounds. Each Update casts the screen-centre ray onto that plane,
 * then applies view toggle, pan, zoom and rotation in that order. The velocity, zoomVelocity and
 * rotAngle fields carry only one frame's input and are cleared at the end of Update, so movement
 * stops as soon as keys are released.
 */
using UnityEngine;

namespace SpaceHostCostToCost {


	public class CameraController : MonoBehaviour {

		public float cameraMovementSpeed = 12f;
		public float cameraZoomRate = 120;
		public float cameraRotationRate = 100;
		private const float cameraToggleDelayAmount = 0.2f;
		bool topDown = true;
		Vector3 velocity = Vector3.zero;
		Vector3 zoomVelocity = Vector3.zero;

		private Quaternion iniRotation;
		private Vector3 iniPosition;
		
		float minCameraHeight;
		float maxCameraHeight;
		float rotAngle = 0f;
		float cameraToggleDelay = 0f;

		private Plane yXPlane = new Plane(Vector3.back, Vector3.zero);

		bool rotPointExists;

		Vector3 homePlanetPos;
		private MapSettings mapSettings = MapSettings.GetInstance();
		
		private void Start() {
			GameController gameController = (GameController) GameObject.Find("GameController").GetComponent("GameController");

			int playerIndex = 0; 
			// A networked client takes its faction index from its remote controller, while the
			// server and single-player keep index 0.
			if(Network.isClient) { //client thinks player index will be non-zero
				if(((MultiPlayerGameController)gameController).remoteEventController == null) Debug.Log("remoteEventController not instantiated");
				playerIndex = ((MultiPlayerGameController)gameController).remoteEventController.playerClient.faction.playerIndex; 
			}
			Planet homePlanet = null;
			if(Network.isServer || Network.isClient)
				homePlanet = (Planet)((MultiPlayerGameController)gameController).synchronizedPlanets[playerIndex];
			else
				homePlanet = GalaxyMap.getInstance().planets[playerIndex];
				
			homePlanetPos = homePlanet.gameObject.transform.position;

			// Example: bounds (50, 30) give a height ceiling of 100 and, further down, a pan speed
			// of 50, which replaces the inspector value.
			maxCameraHeight = Mathf.Max(mapSettings.mapBounds.x, mapSettings.mapBounds.y)*2;
			minCameraHeight = 5f;
			Vector3 cameraToPlanet = homePlanet.transform.position - Vector3.zero;
			Debug.Log (cameraToPlanet);
			transform.rotation = Quaternion.FromToRotation(-transform.up, cameraToPlanet);

			iniRotation = transform.rotation;
			
			transform.position = new Vector3(homePlanetPos.x, homePlanetPos.y, -(minCameraHeight*2));
			iniPosition = transform.position;
			cameraMovementSpeed = Mathf.Max(mapSettings.mapBounds.x, mapSettings.mapBounds.y);
		}

		private void Update() {
			// distToPlane is the distance along the screen-centre ray to the z = 0 plane. It
			// serves as the zoom level, and it locates the pivot for tilted rotation.
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2f, Screen.height/2f));
			float distToPlane;
			yXPlane.Raycast(ray, out distToPlane);
			
			Vector3 rotPoint = ray.GetPoint(distToPlane);

			SwitchCamera(homePlanetPos);

			PanCamera(distToPlane);

			ZoomCamera(ray, distToPlane);
			
			RotateCamera(rotPoint);
			//clear velocities after translations have been completed
			velocity = Vector3.zero; //the fundamental integration step
			zoomVelocity = Vector3.zero; //ditto, but for zooming
			rotAngle = 0f;
			if (cameraToggleDelay>0) cameraToggleDelay = cameraToggleDelay - Time.deltaTime;

		}

		private void PanCamera(float distZoomed) {
			Vector3 verticalMove = Vector3.zero;
			Vector3 horizontalMove = Vector3.zero;

			if (Input.anyKey) {
				if (Input.GetKey (KeyCode.W)) {
					verticalMove = Vector3.up;
					verticalMove *= cameraMovementSpeed;
				}
				if (Input.GetKey(KeyCode.A)) {
					horizontalMove = Vector3.left;	
					horizontalMove *= cameraMovementSpeed;	
				}
				if (Input.GetKey (KeyCode.S)) {
					verticalMove = Vector3.down;	
					verticalMove *= cameraMovementSpeed;	
				}
				if (Input.GetKey(KeyCode.D)) {
					horizontalMove = Vector3.right;	
					horizontalMove *= cameraMovementSpeed;
				}
				// Widens the pan bounds as the camera zooms out. A distance of 50 with min 5 and
				// max 100 gives 1.45, so a 30-unit bound becomes 43.5.
				float scale = 1 + ((distZoomed-minCameraHeight)/(maxCameraHeight));
				velocity = verticalMove + horizontalMove;
				velocity = transform.TransformDirection(velocity);

				if (!topDown) velocity.z = 0;
				// Only motion further past a bound is cancelled, so the camera can still pan back
				// inside.
				if (transform.position.y > mapSettings.mapBounds.y*scale) {
					if(velocity.y > 0) velocity.y = 0;
				}
				else if (transform.position.y < -(mapSettings.mapBounds.y)*scale) {
					if(velocity.y < 0) velocity.y = 0;
				}
				if (transform.position.x > mapSettings.mapBounds.x*scale) {
					if(velocity.x > 0) velocity.x = 0;
				}
				else if (transform.position.x < -(mapSettings.mapBounds.x)*scale) {
					if(velocity.x < 0) velocity.x = 0;
				}
				
			}
			if (!topDown) { //lock front camera to lateral and vertical movements (DISregarding userInput), apart from boundaries
				velocity.z = 0;
				transform.Translate(velocity * Time.deltaTime, Space.World);
			}
			else transform.Translate(velocity * Time.deltaTime, Space.World);
		}
		private void RotateCamera(Vector3 rotPoint){
			Vector3 axisUp = Vector3.forward; //rotations are always in relation to the global world-space, where the plane where the planets is defines the "up", or z-vector in this case
			float xMouseMove = 0f;

			float deadZone = 0.01f;
			if (Input.GetKeyUp(KeyCode.LeftControl)) rotPointExists = false;

			if (Input.anyKey) { //no code triggeres unless a key is actually pressed
				if (Input.GetKey(KeyCode.LeftControl)) xMouseMove = Input.GetAxis("Mouse X");

				// Q and E add opposite fixed rates and cancel out if both are held. Ctrl with
				// mouse movement past the 0.01 dead zone adds twice the rate times the mouse
				// delta, but only when the key for that direction is not held.
				if (Input.GetKey(KeyCode.Q)) rotAngle = rotAngle+(cameraRotationRate);
				else if (xMouseMove > 0+deadZone) {rotAngle = rotAngle + (cameraRotationRate*xMouseMove*2); xMouseMove = 0;}

				if (Input.GetKey(KeyCode.E)) rotAngle = rotAngle+(-cameraRotationRate);
				else if (xMouseMove < 0-deadZone) {rotAngle = rotAngle + (cameraRotationRate*xMouseMove*2); xMouseMove = 0;}
			} 

			// Top-down spins the camera in place about world z, while tilted orbits the
			// screen-centre point so the view keeps facing it.
			if (topDown) transform.Rotate(axisUp, rotAngle*Time.deltaTime, Space.World);
			else transform.RotateAround(rotPoint, axisUp, (rotAngle*Time.deltaTime));
		}

		private void ZoomCamera(Ray zoomRay, float distToPlane){
			float deadZone = 0.01f;
			// Re-casts to refresh distToPlane, and no zoom happens when the ray misses the plane.
			// zoomVelocity is zero on entry, so the move is the ray direction times
			// cameraZoomRate: inward only above minCameraHeight, outward only below
			// maxCameraHeight.
			if (yXPlane.Raycast(zoomRay, out distToPlane)) {
				Vector3 zoomVector = zoomRay.direction;
				if ((Input.GetAxis("Mouse ScrollWheel")>(deadZone+0f) || Input.GetKey(KeyCode.KeypadPlus)) && distToPlane > minCameraHeight) { //nonzero condition and check zoomed condition
					zoomVelocity = zoomVelocity.normalized + zoomVector.normalized; 
					zoomVelocity = zoomVelocity*cameraZoomRate;
				}
				else if (Input.GetAxis("Mouse ScrollWheel")<-(deadZone+0f) || Input.GetKey(KeyCode.KeypadMinus)) {
					if (distToPlane < maxCameraHeight) {
						zoomVelocity = zoomVelocity.normalized + zoomVector.normalized; 
						zoomVelocity = -zoomVelocity*cameraZoomRate;
					}
				}
				transform.Translate(zoomVelocity * Time.deltaTime, Space.World); 
			}

		}

		private void SwitchCamera(Vector3 homePos) {
			// The 0.2 s delay stops a held C key from toggling every frame.
			if (Input.anyKey && cameraToggleDelay<=0 && Input.GetKey(KeyCode.C)) {
				if (topDown) { 
					transform.position = iniPosition;
					transform.rotation = iniRotation;
					// Tilting resets to the initial pose, orbits 60 degrees around the home
					// planet, then keeps the camera at least minCameraHeight behind the plane.
					transform.RotateAround(homePos, -transform.right, 60f);
					if (transform.position.z > -minCameraHeight) transform.position = new Vector3(transform.position.x, transform.position.y, -minCameraHeight);
				}
				else { 
					transform.position = iniPosition;
					transform.rotation = iniRotation;
				}
				topDown = !topDown;
				cameraToggleDelay = cameraToggleDelayAmount;
			}
		}
	}
}
