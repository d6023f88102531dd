using UnityEngine;

namespace SpaceHostCostToCost
{
	/// <summary>
	/// Forwards Start and Update to Fleet without adding behaviour.
	/// </summary>
	public class FleetBasic : Fleet
	{
		public override void Start ()
		{
			base.Start();
		}
		
		// Update is called once per frame
		public override void Update ()
		{
			base.Update();
		}
	}
}
