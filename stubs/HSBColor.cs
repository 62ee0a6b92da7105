// Replacement for the outside script HSBColor, with the one member the game calls.
using UnityEngine;

public class HSBColor
{
	// Hue 0..1 around the colour wheel, saturation and brightness 0..1; alpha is 1.
	public static Color ConvertToColor(float h, float s, float b)
	{
		float sector = (h - (float)System.Math.Floor(h)) * 6.0f;
		int i = (int)sector;
		float f = sector - i;
		float p = b * (1.0f - s);
		float q = b * (1.0f - s * f);
		float t = b * (1.0f - s * (1.0f - f));
		switch (i)
		{
			case 0: return new Color(b, t, p);
			case 1: return new Color(q, b, p);
			case 2: return new Color(p, b, t);
			case 3: return new Color(p, q, b);
			case 4: return new Color(t, p, b);
			default: return new Color(b, p, q);
		}
	}
}
