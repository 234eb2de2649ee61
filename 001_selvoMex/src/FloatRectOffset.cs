/*
 * Holds four float margins, one per side, that Unity can serialize; zero builds a new all-zero
 * instance on each read.
 */
using UnityEngine;

namespace selvoMex
{
	[System.Serializable]
	public struct FloatRectOffset
	{
		public float left;
		public float right;
		public float top;
		public float bottom;

		public static FloatRectOffset zero
		{
			get
			{
				return new FloatRectOffset(0, 0, 0, 0);
			}
		}

		public FloatRectOffset(float l, float r, float t, float b)
		{
			left = l;
			right = r;
			top = t;
			bottom = b;
		}
	}

}
