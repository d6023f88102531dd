/*
 * Creates a glowing, collider-less cube at the origin that uses the halo material, tinted with the
 * given color and half the given size, and returns its Effect component aimed at the target.
 */
using UnityEngine;

namespace SpaceHostCostToCost {
	public class GameEffectsFactory {
		private GameEffectsFactory(){}
		public static GameEffectsFactory getInstance(){
			return new GameEffectsFactory();
		}
		/** Creates a simple glow effect worthy of a command laser. */
		public Effect createLaser (Transform target, Vector3 scale, Color color){
			GameObject halo = GameObject.CreatePrimitive(PrimitiveType.Cube);
			halo.AddComponent<PlanetHalo>();
			halo.AddComponent<Effect>();
			halo.name = "Laser";
			Object.Destroy(halo.GetComponent<Collider>());
			Material mat = (Material)Resources.Load("Material/HaloMat", typeof(Material));
			halo.renderer.sharedMaterial = mat;
			// Reading renderer.material gives this object its own copy of the shared material, so
			// the tint leaves the HaloMat asset unchanged.
			halo.renderer.material.color = color;
			// Each axis is halved, so a scale of (2, 4, 2) gives a cube of (1, 2, 1).
			halo.transform.localScale = new Vector3(0.5f * scale.x, 0.5f * scale.y, 0.5f * scale.z);
			halo.transform.position = Vector3.zero;
			Effect effect = halo.GetComponent<Effect>();
			effect.target = target;
			return effect;
		}
	}
}
