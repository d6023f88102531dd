using UnityEngine;

namespace SpaceHostCostToCost
{
    /// <summary>
    /// Adds a Bomber object reference to the shared Ship fields, nothing else.
    /// </summary>
    public class ShipBomber : Ship
    {
    	public GameObject Bomber;
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
