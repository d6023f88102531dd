/*
 * Unity layer indices for the visibility tiers; layer 2 is Unity's built-in Ignore Raycast layer.
 */
namespace SpaceHostCostToCost
{
	public class LayerSettings
	{
		public const int INVISIBLE_LAYER = 9;
		public const int SEMI_VISIBLE_LAYER = 10;
		public const int FULLY_VISIBLE_LAYER = 11;
		public const int IGNORE_RAYCAST = 2;
	}
}
