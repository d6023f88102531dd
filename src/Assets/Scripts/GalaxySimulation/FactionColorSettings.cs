/*
 * Maps a faction player index to a fixed colour from an eight-entry table, all at alpha 0.8
 * (204/255 for the byte entries).
 */
using UnityEngine;

public class FactionColorSettings
{
	private static Color[] factionColors = new Color[8];
	
	static FactionColorSettings()
	{
		factionColors[0] = new Color(0f, 0f, 1.0f, 0.8f);
		factionColors[1] = new Color(1.0f, 0f, 0f, 0.8f);
		factionColors[2] = new Color(0f, 1.0f, 0f, 0.8f);
		factionColors[3] = new Color32(0, 202, 255, 204);
		factionColors[4] = new Color32(248, 146, 0, 204);
		factionColors[5] = new Color32(255, 0, 164, 204);
		factionColors[6] = new Color32(189, 0, 191, 204);
		factionColors[7] = new Color32(250, 255, 0, 204);
	}
		
	public static Color GetFactionColor(int factionPlayerIndex)
	{
		// Any index outside 0 to 7, such as -1 or 8, returns Color.grey instead of throwing.
		if (factionPlayerIndex < 0 || factionPlayerIndex >= FactionColorSettings.factionColors.Length)
		{
			return Color.grey;	
		}
		return factionColors[factionPlayerIndex];
	}
}
