/*
 * Delegate type taking the fleetIndeces ArrayList and returning nothing.
 */
using System.Collections;

namespace SpaceHostCostToCost
{
    public delegate void HandleFleetMerge(ArrayList fleetIndeces);
}
