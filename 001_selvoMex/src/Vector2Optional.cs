/*
 * Vector2 with a flag telling whether it is set: the default struct is unset, the constructor and
 * the Vector2 conversion mark it set, and the Vector3 conversion ignores the flag.
 */
using UnityEngine;

namespace selvoMex
{
	[System.Serializable]
	public struct Vector2Optional
	{
		public bool isUsed;
		public Vector2 value;

		public Vector2Optional(float x, float y)
		{
			value = new Vector2(x, y);
			isUsed = true;
		}

		public static implicit operator Vector2Optional(Vector2 v)
		{
			return new Vector2Optional(v.x, v.y);
		}

		public static implicit operator Vector3(Vector2Optional v)
		{
			return new Vector3(v.value.x, v.value.y, 0);
		}
	}
}
