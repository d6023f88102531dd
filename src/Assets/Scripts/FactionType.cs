using System.Linq;

namespace SpaceHostCostToCost
{
    /// <summary>
    /// The playable factions; the note beside each name says where that name comes from.
    /// </summary>
    public enum FactionType
    {
        BELIEBER, /* short for believer, is the name given to a believer of 
                   * the miraculous Justin Bieber. Probably shouldn't be one 
                   * of the factions, but it's funny, so ... */
        CRIXUS, /* from the game Alpha Centauri. They have ethics and stuff */
        GILGAMECS /* also from the game Alpha Centauri 
                   * ("eco"-friendly techno-hippies) */
    }
    
}
