/*
 * A fleet subclass that runs the base Start and Update and creates an empty ship list if none is
 * assigned.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class FlagShipFleet : Fleet	
	{
		void Start ()
		{
			base.Start();
		if (ships == null) { ships = new System.Collections.Generic.List<Ship>();}
		}

		// Update is called once per frame
		void Update ()
		{
			base.Update();
		}

		public void ApplyResourceBonus() {
		}

	}
}
