/*
 * Player slots as PlayerIndex values; NEUTRAL comes first and so has value 0.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public enum PlayerIndex
    {
        NEUTRAL,
        PLAYER_ONE,
        PLAYER_TWO,
    }
   
}
