// Replacement for the outside script Mathfx, with the one member the game calls.
using UnityEngine;

public class Mathfx
{
	// Smooth-step: eases in and out between start and end as value runs from 0 to 1.
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}
}
