/*
 * Applies ColorAnimator operations to a GameObject and its whole transform subtree, walking
 * depth-first through children in index order. Each method fetches the shared ColorAnimator
 * instance and acts on the current object only when the animator reports an animation for it.
 * Objects without an animation are skipped, but their descendants are still visited.
 */
using UnityEngine;

public class ColorAnimatorUtil
{
	/// <summary>
	/// The parent is advanced before its children, and the recursion continues into every child
	/// whether or not the parent had an animation.
	/// </summary>
	public static void DescendingColorAnimatorAdvance(GameObject parent, float duration, bool applyMask)
	{
		ColorAnimator ca = ColorAnimator.GetInstance();
		
		if (ca.HasAnimation(parent))
		{
			ca.Advance(parent, duration, applyMask);
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			
			DescendingColorAnimatorAdvance(child, duration, applyMask);
		}
	}
	
	/// <summary>
	/// This follows the same walk as DescendingColorAnimatorAdvance but calls AdvanceInstantly,
	/// which takes no duration.
	/// </summary>
	public static void DescendingColorAnimatorAdvanceInstantly(GameObject parent, bool applyMask)
	{
		ColorAnimator ca = ColorAnimator.GetInstance();
		
		if (ca.HasAnimation(parent))
		{
			ca.AdvanceInstantly(parent, applyMask);
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			
			DescendingColorAnimatorAdvanceInstantly(child, applyMask);
		}
	}
	
	/// <summary>
	/// Passes the same base colour and mask to the parent and to each animated descendant.
	/// </summary>
	public static void DescendingSetNextColorState(GameObject parent, Color baseColor, Color colorMask)
	{
		ColorAnimator ca = ColorAnimator.GetInstance();
		
		if (ca.HasAnimation(parent))
		{
			ca.SetNextColorState(parent, baseColor, colorMask);
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			
			if (ca.HasAnimation(child))
			{
				ca.SetNextColorState(child, baseColor, colorMask);
			}
			
			DescendingSetNextColorState(child, baseColor, colorMask);
		}
	}
	
	/// <summary>
	/// Only the mask is passed on; base colours are not touched.
	/// </summary>
	public static void DescendingSetNextColorMask(GameObject parent, Color colorMask)
	{
		ColorAnimator ca = ColorAnimator.GetInstance();
		
		if (ca.HasAnimation(parent))
		{
			ca.SetNextColorMask(parent, colorMask);
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			
			if (ca.HasAnimation(child))
			{
				ca.SetNextColorMask(child, colorMask);
			}
			
			DescendingSetNextColorMask(child, colorMask);
		}
	}
	
	/// <summary>
	/// Only the base colour is passed on; masks are not touched.
	/// </summary>
	public static void DescendingSetNextBaseColor(GameObject parent, Color color)
	{
		ColorAnimator ca = ColorAnimator.GetInstance();
		
		if (ca.HasAnimation(parent))
		{
			ca.SetNextBaseColor(parent, color);
		}
		
		for (int i = 0; i < parent.transform.childCount; ++i)
		{
			GameObject child = parent.transform.GetChild(i).gameObject;
			
			if (ca.HasAnimation(child))
			{
				ca.SetNextBaseColor(child, color);
			}
			
			DescendingSetNextBaseColor(child, color);
		}
	}
}
