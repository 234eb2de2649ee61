// Stand-in for UnityEngine.Camera, Plane and GeometryUtility: an orthographic camera whose view is
// computed from its transform, orthographicSize and pixel size (the screen's, or its target texture's).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		const float NearClipPlane = 0.3f, FarClipPlane = 1000f;

		float? m_Aspect;

		public bool orthographic { get; set; } = true;
		/// <summary>Half the view's height in world units.</summary>
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		/// <summary>Width over height: the pixel size's, unless set.</summary>
		public float aspect
		{
			get { return m_Aspect ?? (float)pixelWidth / pixelHeight; }
			set { m_Aspect = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.CompareTag("MainCamera") && c.enabled)
						return c;
				return null;
			}
		}

		Vector2 HalfView { get { return new Vector2(orthographicSize * aspect, orthographicSize); } }

		/// <summary>Pixels from the bottom left to the world; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView;
			Vector3 local = new Vector3((position.x / pixelWidth * 2f - 1f) * half.x, (position.y / pixelHeight * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector2 half = HalfView;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / half.x + 1f) / 2f * pixelWidth, (local.y / half.y + 1f) / 2f * pixelHeight, local.z);
		}

		/// <summary>The view box's six sides, facing in: left, right, bottom, top, near, far.</summary>
		internal Plane[] FrustumPlanes()
		{
			Vector3 p = transform.position, right = transform.right, up = transform.up, forward = transform.forward;
			Vector2 half = HalfView;
			return new[]
			{
				new Plane(right, p - right * half.x), new Plane(-right, p + right * half.x),
				new Plane(up, p - up * half.y), new Plane(-up, p + up * half.y),
				new Plane(forward, p + forward * NearClipPlane), new Plane(-forward, p + forward * FarClipPlane)
			};
		}
	}

	public struct Plane
	{
		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			Vector3 n = inNormal.normalized;
			normal = n;
			distance = -Vector3.Dot(n, inPoint);
		}

		public Vector3 normal { get; set; }
		public float distance { get; set; }

		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }
	}

	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }

		/// <summary>True when the box is inside or crosses every plane.</summary>
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal, e = bounds.extents;
				float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
				if (plane.GetDistanceToPoint(bounds.center) + reach < 0f)
					return false;
			}
			return true;
		}
	}
}
