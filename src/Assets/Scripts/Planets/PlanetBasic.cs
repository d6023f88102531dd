using UnityEngine;

namespace SpaceHostCostToCost
{
    /// <summary>
    /// Start and Update here are used in place of Planet's, so growth runs whatever the owner's
    /// playerIndex.
    /// </summary>
    public class PlanetBasic : Planet
    {


        /// <summary>
        /// Does not affect player resources and planetIndex, maxResources, and growthRates forever.
        /// </summary>
        void Start()
        {
            maxResources = new PlanetResources(30f,10f,50f);
            growthRates = new PlanetResources(1f,1f,1f);
            // The int overload excludes the upper bound, so this gives -1 or 0. 0 becomes 1,
            // making the spin direction -1 or 1.
            int v = Random.Range(-1,1);
            if(v==0){
                v=1;
            }
            rotationRate = Random.Range(10,40)*v;
        }

        void Update()
        {

            Grow();
                transform.Rotate(0f,rotationRate*Time.deltaTime,0f);
        }
    }
}
