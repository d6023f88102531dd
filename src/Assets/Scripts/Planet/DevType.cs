/// <summary>
/// Four planet development kinds, passed as dType to HandlePlayerBuildingSelect handlers.
/// </summary>
public enum DevType
{
    POPULATION,
    SHIP_MAT,
    BUILD_MAT,
    DEFENSE
}
