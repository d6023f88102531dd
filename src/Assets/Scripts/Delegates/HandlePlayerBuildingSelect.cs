/*
 * Delegate type carrying a player index, Planet, DevType and BuildingType.
 */
namespace SpaceHostCostToCost
{
    public delegate void HandlePlayerBuildingSelect(int playerIndex, Planet planet, DevType dType, BuildingType bType);
}
