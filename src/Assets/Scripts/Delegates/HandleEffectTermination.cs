/*
 * Delegate type for handlers that take a single Effect and return nothing.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public delegate void HandleEffectTermination(Effect effect);
}
