using UnityEngine;

namespace SpaceHostCostToCost
{
    /// <summary>
    /// Adds a Fighter object reference to the shared Ship fields, nothing else.
    /// </summary>
    public class ShipFighter : Ship
    {
    	public GameObject Fighter;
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
