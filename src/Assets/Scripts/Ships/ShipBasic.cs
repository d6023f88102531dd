using UnityEngine;

namespace SpaceHostCostToCost
{
    /// <summary>
    /// Uses only the shared Ship fields. Start and Update do nothing.
    /// </summary>
    public class ShipBasic : Ship
    {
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
