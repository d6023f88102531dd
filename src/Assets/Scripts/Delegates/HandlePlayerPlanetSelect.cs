/*
 * Delegate type for handlers given a single Planet, returning nothing.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public delegate void HandlePlayerPlanetSelect(Planet planet);
}
