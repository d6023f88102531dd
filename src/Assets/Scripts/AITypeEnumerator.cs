/*
 * Declares the three AIType values, DEFENSIVE, AGGRESIVE and EXPANSIVE, for AI behaviour.
 */
namespace SpaceHostCostToCost
{
    public enum AIType
    {
        DEFENSIVE,
        AGGRESIVE,
        EXPANSIVE
    }
   
}
