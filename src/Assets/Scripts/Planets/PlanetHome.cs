/*
 * Sets up the home planet with caps (60, 30, 100), growth (2, 2, 2) and population storage costing
 * 10 building materials. It grows and spins every frame whoever owns it.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public class PlanetHome : Planet
    //Does not affect player resources and planetIndex
    {

        void Start()
        {

            maxResources = new PlanetResources(60f, 30f, 100f);
            growthRates = new PlanetResources(2f, 2f, 2f);

            dev.SetDevelopmentCost(DevType.POPULATION, BuildingType.STORAGE, new PlanetResources(0, 10, 0));
            int i = 0;
            // Random.Range(-1, 2) returns -1, 0 or 1, and a zero is drawn again, so the spin is
            // ±10 to 39 degrees per second.
            while (i == 0)
            {
                i = Random.Range(-1, 2);
            }
            rotationRate = Random.Range(10, 40) * i;
        }

        void Update()
        {
            Grow();
            transform.Rotate(0f, rotationRate * Time.deltaTime, 0f);
        }
    }
}
