// Stand-in for Unity's renderers (Renderer, SpriteRenderer, LineRenderer, TrailRenderer) and what they
// draw with (Material, Mesh). Nothing is drawn: they keep the state the code sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[1];

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		/// <summary>This renderer's own copy of its first material, made on first use as Unity does; an assigned one is used as it is.</summary>
		public Material material
		{
			get { return m_Materials.Length > 0 ? Own(0) : null; }
			set
			{
				Material[] materials = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
				materials[0] = Adopt(value);
				m_Materials = materials;
			}
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < m_Materials.Length; i++)
					Own(i);
				return (Material[])m_Materials.Clone();
			}
			set
			{
				Material[] materials = value == null ? new Material[0] : (Material[])value.Clone();
				foreach (Material m in materials)
					Adopt(m);
				m_Materials = materials;
			}
		}

		Material Adopt(Material m)
		{
			if (m != null)
				m.m_Owner = this;
			return m;
		}

		Material Own(int index)
		{
			Material m = m_Materials[index];
			if (m != null && ReferenceEquals(m.m_Owner, this))
				return m;
			Material[] materials = (Material[])m_Materials.Clone();
			materials[index] = Adopt(m == null ? new Material() : new Material(m) { name = m.name + " (Instance)" });
			m_Materials = materials;
			return materials[index];
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = { Vector3.zero, Vector3.forward };

		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;

		public int positionCount
		{
			get { return m_Positions.Length; }
			set { Array.Resize(ref m_Positions, Math.Max(0, value)); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			Vector3[] positions = (Vector3[])m_Positions.Clone();
			positions[index] = position;
			m_Positions = positions;
		}

		/// <summary>Sets as many points as positionCount holds; the count itself does not change.</summary>
		public void SetPositions(Vector3[] positions)
		{
			Vector3[] copy = (Vector3[])m_Positions.Clone();
			Array.Copy(positions, copy, Math.Min(positions.Length, copy.Length));
			m_Positions = copy;
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		internal Renderer m_Owner;

		/// <summary>
		/// Unity's Material has no parameterless constructor. There a material is made from a
		/// shader or copied from another material.
		/// </summary>
		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}

		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetColor(string name, Color value) { m_Colors[name] = value; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		/// <summary>
		/// Here mesh and sharedMesh are one object. In Unity, the first read of mesh gives the
		/// filter its own copy of a shared mesh, as Renderer.material does for materials.
		/// </summary>
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];
		Vector2[] m_Uv = new Vector2[0];
		Vector2[] m_Uv2 = new Vector2[0];

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		/// <summary>
		/// Any indices are stored here. Unity logs an error and refuses triangles whose indices
		/// point past the vertex count.
		/// </summary>
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_Uv.Clone(); } set { m_Uv = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])m_Uv2.Clone(); } set { m_Uv2 = (Vector2[])value.Clone(); } }
	}
}
