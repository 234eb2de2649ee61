// Stand-in for Unity's images (Texture, Texture2D, TextureFormat, RenderTexture, Sprite). Nothing is
// rendered: a texture read back from the screen is black, and EncodeToPNG writes a real PNG of its pixels.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		readonly TextureFormat m_Format;
		Color32[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			m_Format = textureFormat;
		}

		Color32[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color32[width * height]); } }

		/// <summary>Copies the source rectangle of the screen to (destX, destY); the screen is never drawn, so it reads black.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Color32[] pixels = Pixels;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height)
						pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
		}

		/// <summary>An 8-bit RGB (RGB24) or RGBA PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG()
		{
			bool alpha = m_Format != TextureFormat.RGB24;
			Color32[] pixels = Pixels;
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[y * width + x];
					raw.WriteByte(c.r);
					raw.WriteByte(c.g);
					raw.WriteByte(c.b);
					if (alpha)
						raw.WriteByte(c.a);
				}
			}
			byte[] data = raw.ToArray();
			MemoryStream zlib = new MemoryStream();
			zlib.WriteByte(0x78);
			zlib.WriteByte(0x01);
			using (DeflateStream deflate = new DeflateStream(zlib, CompressionMode.Compress, true))
				deflate.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte d in data)
			{
				a = (a + d) % 65521;
				b = (b + a) % 65521;
			}
			WriteBigEndian(zlib, (b << 16) | a);

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			MemoryStream header = new MemoryStream();
			WriteBigEndian(header, (uint)width);
			WriteBigEndian(header, (uint)height);
			header.Write(new byte[] { 8, (byte)(alpha ? 6 : 2), 0, 0, 0 }, 0, 5);
			WriteChunk(png, "IHDR", header.ToArray());
			WriteChunk(png, "IDAT", zlib.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteBigEndian(Stream s, uint v)
		{
			s.WriteByte((byte)(v >> 24));
			s.WriteByte((byte)(v >> 16));
			s.WriteByte((byte)(v >> 8));
			s.WriteByte((byte)v);
		}

		static void WriteChunk(Stream png, string type, byte[] body)
		{
			byte[] typed = new byte[4 + body.Length];
			for (int i = 0; i < 4; i++)
				typed[i] = (byte)type[i];
			Array.Copy(body, 0, typed, 4, body.Length);
			WriteBigEndian(png, (uint)body.Length);
			png.Write(typed, 0, typed.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte t in typed)
			{
				crc ^= t;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteBigEndian(png, crc ^ 0xFFFFFFFF);
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Temporary textures are not pooled here, so releasing one has nothing to give back.</summary>
		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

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

		/// <summary>The sprite's mesh, its rectangle: four corners in world units around the pivot.</summary>
		public Vector2[] vertices
		{
			get
			{
				Bounds b = bounds;
				Vector3 lo = b.min, hi = b.max;
				return new[] { new Vector2(lo.x, hi.y), new Vector2(hi.x, hi.y), new Vector2(lo.x, lo.y), new Vector2(hi.x, lo.y) };
			}
		}

		/// <summary>Each corner's place on the texture, 0..1.</summary>
		public Vector2[] uv
		{
			get
			{
				float w = texture != null && texture.width > 0 ? texture.width : Math.Max(rect.width, 1f);
				float h = texture != null && texture.height > 0 ? texture.height : Math.Max(rect.height, 1f);
				float x0 = rect.xMin / w, x1 = rect.xMax / w, y0 = rect.yMin / h, y1 = rect.yMax / h;
				return new[] { new Vector2(x0, y1), new Vector2(x1, y1), new Vector2(x0, y0), new Vector2(x1, y0) };
			}
		}

		public ushort[] triangles { get { return new ushort[] { 0, 1, 2, 2, 1, 3 }; } }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, m_Pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
	}
}
