/*
 * One lazily created, mutable settings object shared by every caller; NetworkManager.StartGame
 * writes clientCount into it. The faction and AI type arrays have eight slots, indexes 0 to 7.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
	public class MapSettings
	{
		private static MapSettings instance;

		public int clientCount = 2;
		public int playerCount = 1;
		public int planetCount = 8;
		public Vector2 mapBounds = new Vector2(16, 16);
		public FactionType[] factionTypes = new FactionType[8];
		public AIType[] aiTypes = new AIType[8];
		public bool useToolTip = false;

		private MapSettings()
		{
		}

		public static MapSettings GetInstance()
		{
			if (instance == null)
			{
				instance = new MapSettings();
			}
			return instance;
		}
	}
}
