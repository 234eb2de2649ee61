// Stand-in for HSBColor, the community (Unify wiki) colour script: a colour as hue, saturation and
// brightness (HSV), each 0..1, plus alpha, converted from and to UnityEngine.Color.
using System;
using UnityEngine;

[Serializable]
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(Color col)
	{
		float max = Mathf.Max(col.r, Mathf.Max(col.g, col.b));
		float min = Mathf.Min(col.r, Mathf.Min(col.g, col.b));
		float delta = max - min;

		b = max;
		s = max > 0f ? delta / max : 0f;
		a = col.a;
		if (delta <= 0f)
			h = 0f;
		else
		{
			// The hue sector (0..6) from the largest channel, scaled to 0..1.
			float sector;
			if (max == col.r)
				sector = (col.g - col.b) / delta;
			else if (max == col.g)
				sector = (col.b - col.r) / delta + 2f;
			else
				sector = (col.r - col.g) / delta + 4f;
			if (sector < 0f)
				sector += 6f;
			h = sector / 6f;
		}
	}

	public Color ToColor()
	{
		float v = Mathf.Clamp01(b);
		float sat = Mathf.Clamp01(s);
		if (sat <= 0f)
			return new Color(v, v, v, a);

		float sector = (h - Mathf.Floor(h)) * 6f;
		int i = (int)Mathf.Floor(sector);
		float f = sector - i;
		float p = v * (1f - sat);
		float q = v * (1f - sat * f);
		float t = v * (1f - sat * (1f - f));
		switch (i)
		{
			case 0: return new Color(v, t, p, a);
			case 1: return new Color(q, v, p, a);
			case 2: return new Color(p, v, t, a);
			case 3: return new Color(p, q, v, a);
			case 4: return new Color(t, p, v, a);
			default: return new Color(v, p, q, a);
		}
	}
}
