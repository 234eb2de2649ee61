// Part of the Physics2D stand-in, with no Unity counterpart: the shape math behind the queries and the
// contacts. Every shape is a convex hull of points grown by a radius: a ray is one point, a circle one
// point and a radius, a box its four corners.
using System;

namespace UnityEngine
{
	internal struct Shape2D
	{
		public Vector2[] points;
		public float radius;

		public static Shape2D Point(Vector2 p, float radius)
		{
			return new Shape2D { points = new[] { p }, radius = radius };
		}

		/// <summary>A box of that size turned by angle degrees about its centre.</summary>
		public static Shape2D Box(Vector2 center, Vector2 size, float angle)
		{
			Quaternion turn = Quaternion.Euler(0f, 0f, angle);
			Vector2[] corners = new Vector2[4];
			for (int i = 0; i < 4; i++)
			{
				Vector3 local = new Vector3((i == 1 || i == 2 ? 0.5f : -0.5f) * size.x, (i >= 2 ? 0.5f : -0.5f) * size.y, 0f);
				corners[i] = center + (Vector2)(turn * local);
			}
			return new Shape2D { points = corners };
		}

		public Vector2 Center
		{
			get
			{
				Vector2 sum = Vector2.zero;
				foreach (Vector2 p in points)
					sum += p;
				return sum / points.Length;
			}
		}

		public void MinMax(out Vector2 lo, out Vector2 hi)
		{
			float x0 = float.PositiveInfinity, y0 = float.PositiveInfinity, x1 = float.NegativeInfinity, y1 = float.NegativeInfinity;
			foreach (Vector2 p in points)
			{
				x0 = Math.Min(x0, p.x);
				y0 = Math.Min(y0, p.y);
				x1 = Math.Max(x1, p.x);
				y1 = Math.Max(y1, p.y);
			}
			lo = new Vector2(x0 - radius, y0 - radius);
			hi = new Vector2(x1 + radius, y1 + radius);
		}

		public Bounds GetBounds(float z)
		{
			Vector2 lo, hi;
			MinMax(out lo, out hi);
			return new Bounds(new Vector3((lo.x + hi.x) / 2f, (lo.y + hi.y) / 2f, z), new Vector3(hi.x - lo.x, hi.y - lo.y, 0f));
		}

		/// <summary>
		/// How far this shape travels along the unit direction (zero for a plain overlap test) before it
		/// touches the other one: 0 when they already overlap, -1 when it does not within maxDistance.
		/// </summary>
		public float CastAgainst(Shape2D other, Vector2 direction, float maxDistance)
		{
			float r = radius + other.radius;
			if (points.Length == 1)
				return RayToRounded(points[0], direction, maxDistance, other.points, r);
			if (other.points.Length == 1)
				return RayToRounded(other.points[0], -direction, maxDistance, points, r);
			return SweepPolygons(points, direction, maxDistance, other.points);
		}

		public bool Overlaps(Shape2D other) { return CastAgainst(other, Vector2.zero, 0f) >= 0f; }

		public bool Contains(Vector2 p) { return Distance(p, points) <= radius; }

		/// <summary>The point of this shape nearest to p (p itself when inside).</summary>
		public Vector2 ClosestPoint(Vector2 p)
		{
			Vector2 q = p;
			float best = float.PositiveInfinity;
			if (points.Length >= 3 && Inside(p, points))
				return p;
			for (int i = 0; i < points.Length; i++)
			{
				Vector2 onEdge = ClosestOnSegment(p, points[i], points[(i + 1) % points.Length]);
				float d = (p - onEdge).magnitude;
				if (d < best)
				{
					best = d;
					q = onEdge;
				}
			}
			return best <= radius ? p : q + (p - q) / best * radius;
		}

		static float Cross(Vector2 u, Vector2 v) { return u.x * v.y - u.y * v.x; }
		static float Dot(Vector2 u, Vector2 v) { return u.x * v.x + u.y * v.y; }

		static Vector2 ClosestOnSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a;
			float len2 = Dot(e, e);
			if (len2 < 1e-12f)
				return a;
			return a + e * Mathf.Clamp01(Dot(p - a, e) / len2);
		}

		static bool Inside(Vector2 p, Vector2[] poly)
		{
			bool pos = false, neg = false;
			for (int i = 0; i < poly.Length; i++)
			{
				float c = Cross(poly[(i + 1) % poly.Length] - poly[i], p - poly[i]);
				pos |= c > 1e-6f;
				neg |= c < -1e-6f;
			}
			return !(pos && neg);
		}

		static float Distance(Vector2 p, Vector2[] hull)
		{
			if (hull.Length >= 3 && Inside(p, hull))
				return 0f;
			float best = float.PositiveInfinity;
			for (int i = 0; i < hull.Length; i++)
				best = Math.Min(best, (p - ClosestOnSegment(p, hull[i], hull[(i + 1) % hull.Length])).magnitude);
			return best;
		}

		/// <summary>First distance along the ray at which its point comes within r of the hull.</summary>
		static float RayToRounded(Vector2 origin, Vector2 dir, float maxDistance, Vector2[] hull, float r)
		{
			if (Distance(origin, hull) <= r)
				return 0f;
			if (dir.sqrMagnitude < 1e-12f)
				return -1f;
			float best = float.PositiveInfinity;
			if (r > 0f)
			{
				foreach (Vector2 corner in hull)
				{
					Vector2 m = origin - corner;
					float b = Dot(m, dir), disc = b * b - (Dot(m, m) - r * r);
					if (disc >= 0f && -b - (float)Math.Sqrt(disc) >= 0f)
						best = Math.Min(best, -b - (float)Math.Sqrt(disc));
				}
			}
			Vector2 centroid = new Shape2D { points = hull }.Center;
			int edges = hull.Length == 2 ? 1 : (hull.Length >= 3 ? hull.Length : 0);
			for (int i = 0; i < edges; i++)
			{
				Vector2 a = hull[i], b = hull[(i + 1) % hull.Length], e = b - a;
				if (e.sqrMagnitude < 1e-12f)
					continue;
				Vector2 n = new Vector2(-e.y, e.x).normalized;
				if (Dot(n, a - centroid) < 0f)
					n = -n;
				for (int side = 0; side < (hull.Length == 2 && r > 0f ? 2 : 1); side++)
				{
					Vector2 shift = n * (side == 0 ? r : -r);
					float denom = Cross(dir, e);
					if (Math.Abs(denom) < 1e-12f)
						continue;
					Vector2 ao = a + shift - origin;
					float t = Cross(ao, e) / denom, s = Cross(ao, dir) / denom;
					if (t >= 0f && s >= 0f && s <= 1f)
						best = Math.Min(best, t);
				}
			}
			return best <= maxDistance ? best : -1f;
		}

		/// <summary>Separating axes for a moving convex polygon: the time interval in which every projection overlaps.</summary>
		static float SweepPolygons(Vector2[] moving, Vector2 dir, float maxDistance, Vector2[] still)
		{
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			bool anyAxis = false;
			foreach (Vector2[] poly in new[] { moving, still })
			{
				for (int i = 0; i < poly.Length; i++)
				{
					Vector2 e = poly[(i + 1) % poly.Length] - poly[i];
					if (e.sqrMagnitude < 1e-12f)
						continue;
					anyAxis = true;
					Vector2 axis = new Vector2(-e.y, e.x);
					float a0, a1, b0, b1;
					Project(moving, axis, out a0, out a1);
					Project(still, axis, out b0, out b1);
					float v = Dot(dir, axis);
					if (Math.Abs(v) < 1e-12f)
					{
						if (a1 < b0 || b1 < a0)
							return -1f;
						continue;
					}
					float t0 = (b0 - a1) / v, t1 = (b1 - a0) / v;
					enter = Math.Max(enter, Math.Min(t0, t1));
					exit = Math.Min(exit, Math.Max(t0, t1));
					if (enter > exit)
						return -1f;
				}
			}
			if (!anyAxis)
				return RayToRounded(new Shape2D { points = moving }.Center, dir, maxDistance, still, 0f);
			if (exit < 0f)
				return -1f;
			float hit = Math.Max(enter, 0f);
			return hit <= maxDistance ? hit : -1f;
		}

		static void Project(Vector2[] poly, Vector2 axis, out float min, out float max)
		{
			min = float.PositiveInfinity;
			max = float.NegativeInfinity;
			foreach (Vector2 p in poly)
			{
				float d = Dot(p, axis);
				min = Math.Min(min, d);
				max = Math.Max(max, d);
			}
		}
	}
}
