/*
 * A ship type that also carries a resource bonus and health.
 */
using UnityEngine;

namespace SpaceHostCostToCost {
	public class FlagShip : Ship
	{
		public PlanetResources bonus;
		public float health;
	}
}
