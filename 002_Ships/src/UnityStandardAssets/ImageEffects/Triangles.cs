/*
 * Builds and caches grid meshes in which each cell is one triangle whose three vertices share a
 * single position, split into chunks small enough for 16-bit indices. GetMeshes reuses the cache
 * while the cell count is unchanged and otherwise rebuilds it through GetMesh. Cleanup destroys
 * the meshes, so the next request rebuilds them.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	// A container for progressively splitting up a huge single draw mesh
	// into smaller chunks, enabling us to get around platform limitations
	// (e.g. some platforms might require 16 bit face indices)
	// Should be completely hidden from the scripter!
	internal class Triangles
	{
		/// <summary>
		/// Shared static cache; HasMeshes treats a null array, or any null slot in it, as no cache.
		/// </summary>
		static Mesh[] meshes;
		/// <summary>
		/// Cell count, width times height, that the cached meshes were built for.
		/// </summary>
		static int currentTris = 0;
		
		static bool HasMeshes ()
		{
			if (meshes == null)
				return false;
		
			for (int i = 0; i < meshes.Length; i++)
			{
				if (null == meshes[i])
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Needed because meshes flagged DontSave must be destroyed explicitly; the array is nulled
		/// so HasMeshes reports no cache afterwards.
		/// </summary>
		static void Cleanup ()
		{
			if (meshes == null)
				return;
		
			for (int i = 0; i < meshes.Length; i++)
			{
				if (null != meshes[i])
				{
					Object.DestroyImmediate(meshes[i]);
					meshes[i] = null;
				}
			}
			meshes = null;		
		}
		
		static Mesh[] GetMeshes (int totalWidth, int totalHeight)
		{
			if (HasMeshes() && currentTris == (totalWidth * totalHeight))
				return meshes;
		
			// 21666 triangles times three vertices is 64998, which stays under the 65535 limit of
			// 16-bit indices.
			int maxTrisPerCall = 21666;
			int targetVertexCount = totalWidth * totalHeight;
			currentTris = targetVertexCount;
			
			//make enough meshes to handle target vertex count with given maxTrisPerCall
			meshes = new Mesh[Mathf.CeilToInt(1.0f * targetVertexCount / (1.0f * maxTrisPerCall))];
		
			int i = 0;
			int meshIndex = 0;
			// Example: 320 by 240 gives 76800 cells and four meshes, three of 21666 triangles and
			// a last one of 11802.
			while (i < targetVertexCount)
			{
				int noOfTris = Mathf.FloorToInt(Mathf.Clamp(targetVertexCount - i, 0, maxTrisPerCall));	
				meshes[meshIndex] = GetMesh(noOfTris, i, totalWidth, totalHeight);
				meshIndex++;
				i += maxTrisPerCall;
			}
			return meshes;
		}
		
		static Mesh GetMesh (int triCount, int triOffset, int totalWidth, int totalHeight)
		{
			Mesh mesh = new Mesh();
			// DontSave keeps the mesh out of saved scenes, which is why Cleanup destroys it by
			// hand.
			mesh.hideFlags = HideFlags.DontSave;
						
			Vector3[] vertices = new Vector3[triCount * 3];
			Vector2[] uvs = new Vector2[triCount * 3];
			Vector2[] uv2s = new Vector2[triCount * 3];
			int[] triangles = new int[triCount * 3];
			
			for (int i = 0; i < triCount; i++)
			{
				int i3 = i * 3;
				int index = triOffset + i;
				// Column and row of the cell scaled to 0..1; width 4, height 2 and index 5 give x
				// 0.25, y 0.5 and offset (-0.5, 0, 1).
				float x = Mathf.Floor(index % totalWidth) / totalWidth;
				float y = Mathf.Floor(index / totalWidth) / totalHeight;
				Vector3 offset = new Vector3(x * 2.0f - 1.0f, y * 2.0f - 1.0f, 1.0f);
											
				// All three corners sit at the cell position, so only their uv values tell them
				// apart.
				vertices[i3] = offset; vertices[i3 + 1] = offset; vertices[i3 + 2] = offset;
				uvs[i3] = new Vector2(0.0f, 0.0f); uvs[i3 + 1] = new Vector2(1.0f, 0.0f); uvs[i3 + 2] = new Vector2(0.0f, 1.0f);
				// uv2 carries the cell position in 0..1 for every corner.
				uv2s[i3] = new Vector2(x, y); uv2s[i3 + 1] = new Vector2(x, y); uv2s[i3 + 2] = new Vector2(x, y);
				triangles[i3] = i3; triangles[i3 + 1] = i3 + 1; triangles[i3 + 2] = i3 + 2;
			}
			
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.uv = uvs;
			mesh.uv2 = uv2s;
	
			return mesh;
		}
	}
}
