/*
 * Keeps two colour states per GameObject, keyed by instance id: the colour last shown and the one
 * to show next. Each state is a base colour that may be multiplied by a fog mask. A caller
 * registers the object with AddAnimation and sets the next state through the SetNext methods.
 * Advance then fades to it with a ColorLerper on "_Color", or AdvanceInstantly sets it at once.
 * Both copy next into current, so the following change starts from there; calls on an unregistered
 * object throw KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorAnimator
{
	private class ColorState
	{
		public Color baseColor;
		public Color colorMask;

		public ColorState(Color baseColor, Color colorMask)
		{
			this.baseColor = baseColor;
			this.colorMask = colorMask;
		}

		public Color GetColor(bool applyMask)
		{
			if (applyMask)
			{
				// Component-wise product: base (1, 0.5, 0.2) with SEMI_FOG gives (0.5, 0.25, 0.1),
				// and alpha stays 1.
				return baseColor * colorMask;
			}
			return baseColor;
		}
	}

	private static ColorAnimator instance;

	private Dictionary<int, ColorState> currentStates = new Dictionary<int, ColorState>();
	private Dictionary<int, ColorState> nextStates = new Dictionary<int, ColorState>();

	private ColorAnimator()
	{
	}

	public static ColorAnimator GetInstance()
	{
		if (instance == null)
		{
			instance = new ColorAnimator();
		}
		return instance;
	}

	public static void ResetInstance()
	{
		instance = null;
	}

	public void AddAnimation(GameObject obj, Color baseColor)
	{
		int id = obj.GetInstanceID();
		if (HasAnimation(obj))
		{
			// Registering again replaces only the base colour in both states; the masks already
			// set are kept.
			currentStates[id].baseColor = baseColor;
			nextStates[id].baseColor = baseColor;
		}
		else
		{
			currentStates.Add(id, new ColorState(baseColor, Fog.NO_FOG));
			nextStates.Add(id, new ColorState(baseColor, Fog.NO_FOG));
		}
	}

	public bool HasAnimation(GameObject obj)
	{
		return currentStates.ContainsKey(obj.GetInstanceID());
	}

	public void SetNextColorState(GameObject obj, Color baseColor, Color colorMask)
	{
		ColorState next = nextStates[obj.GetInstanceID()];
		next.baseColor = baseColor;
		next.colorMask = colorMask;
	}

	public void SetNextColorMask(GameObject obj, Color colorMask)
	{
		nextStates[obj.GetInstanceID()].colorMask = colorMask;
	}

	public void SetNextBaseColor(GameObject obj, Color baseColor)
	{
		nextStates[obj.GetInstanceID()].baseColor = baseColor;
	}

	public void Advance(GameObject obj, float duration, bool applyMask)
	{
		int id = obj.GetInstanceID();
		ColorState current = currentStates[id];
		ColorState next = nextStates[id];
		ColorLerper lerper = obj.GetComponent<ColorLerper>();
		if (lerper == null)
		{
			lerper = obj.AddComponent<ColorLerper>();
		}
		lerper.Lerp(current.GetColor(applyMask), next.GetColor(applyMask), duration, "_Color", false);

		// A fresh copy, so later SetNext calls on next don't also change current through a shared
		// object.
		currentStates[id] = new ColorState(next.baseColor, next.colorMask);
	}

	public void AdvanceInstantly(GameObject obj, bool applyMask)
	{
		int id = obj.GetInstanceID();
		ColorState next = nextStates[id];
		Color color = next.GetColor(applyMask);

		ColorLerper lerper = obj.GetComponent<ColorLerper>();
		if (lerper != null)
		{
			lerper.Lerp(color, color, 0f, "_Color", false);
		}
		if (obj.renderer != null)
		{
			obj.renderer.material.SetColor("_Color", color);
		}

		currentStates[id] = new ColorState(next.baseColor, next.colorMask);
	}
}
