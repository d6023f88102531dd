/*
 * A ship component with its resource cost, its planet and ship attack values, and a class index;
 * Fleet counts index 0 as a scout.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public abstract class Ship : MonoBehaviour
    {
        public PlanetResources resourceCost;
    
     	// Tier 1 Aggresion Tree
        public int planetAttack;
        public int shipAttack;
     	public int classIndex;
     	
    }
}
