/// <summary>
/// Three building kinds, passed as bType to HandlePlayerBuildingSelect handlers.
/// </summary>
public enum BuildingType
{
    FACTORY,
    STORAGE,
    ROOT
}
