/*
 * Recursively assigns a layer to a GameObject and every one of its descendants.
 */
using UnityEngine;

public class LayerUtil
{
	public static void ChangeLayerOfHierarchy(int layerId, GameObject parent)
	{
		parent.layer = layerId;
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			ChangeLayerOfHierarchy(layerId, child);
		}
	}
	/// <summary>
	/// A null parent is ignored here. A node already on ignoreLayerId keeps its layer, but its
	/// children are still processed.
	/// </summary>
	public static void ChangeLayerOfHierarchy(int layerId, GameObject parent, int ignoreLayerId)
	{
		if (parent == null) return;
		
		if (parent.layer != ignoreLayerId)
		{
			parent.layer = layerId;
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			ChangeLayerOfHierarchy(layerId, child, ignoreLayerId);
		}
	}
}
