/*
 * Fog masks for colour multiplication: NO_FOG leaves a colour unchanged, SEMI_FOG halves it,
 * FULL_FOG keeps a tenth.
 */
using UnityEngine;

public class Fog
{
	public static readonly Color NO_FOG = new Color(1f, 1f, 1f, 1f);
	public static readonly Color SEMI_FOG = new Color(0.5f, 0.5f, 0.5f, 1f);
	public static readonly Color FULL_FOG = new Color(0.1f, 0.1f, 0.1f, 1f);
}
