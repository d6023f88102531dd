/*
 * Pairs a player index with a faction type; the parameterless constructor sets index -1.
 */
namespace SpaceHostCostToCost
{
	public class Faction
	{
		public int playerIndex;
		public FactionType type = FactionType.CRIXUS;
		
		public Faction(int playerIndex)
		{
			this.playerIndex = playerIndex;
		}
		
		public Faction()
		{
			this.playerIndex = -1;
		}
	}
}
