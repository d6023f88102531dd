/*
 * Delegate type taking a Planet and an ArrayList of fleetIndeces.
 */
using System.Collections;
using UnityEngine;

namespace SpaceHostCostToCost
{
    public delegate void HandlePlayerPlanetDeSelect(Planet planet, ArrayList fleetIndeces);
}
