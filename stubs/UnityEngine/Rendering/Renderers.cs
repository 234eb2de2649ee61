// Stand-in for Unity's 2D rendering objects (Renderer, SpriteRenderer, Sprite, Texture2D, Camera).
// Nothing is drawn: they keep the state the code sets and reads, and sizes are computed.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>Its world size is the rectangle in pixels over pixelsPerUnit, centred on the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 center = new Vector3((0.5f - m_Pivot.x) * size.x, (0.5f - m_Pivot.y) * size.y, 0f);
				return new Bounds(center, size);
			}
		}

		Vector2 m_Pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, m_Pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Camera : Behaviour
	{
		float? m_Aspect;

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;

		/// <summary>Width over height: the screen's, unless set.</summary>
		public float aspect
		{
			get { return m_Aspect ?? (float)Screen.width / Screen.height; }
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
	}
}
