using System;
using UnityEngine;

/// <summary>
/// Builds meshes from sprites, for particle shapes and mesh effects that follow a sprite's outline.
/// </summary>
public static class SpriteToMesh
{
    /// <summary>
    /// The sprite's own mesh: its outline vertices, uvs and triangles.
    /// </summary>
    public static Mesh Convert(Sprite sprite)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = Array.ConvertAll(sprite.vertices, vertex => (Vector3)vertex);
        mesh.uv = sprite.uv;
        mesh.triangles = Array.ConvertAll(sprite.triangles, index => (int)index);
        return mesh;
    }

    public static Mesh Convert(SpriteRenderer spriteRenderer)
    {
        return Convert(spriteRenderer.sprite);
    }

    /// <summary>
    /// Puts a mesh renderer showing the sprite's mesh on a new child of the sprite renderer (one
    /// object cannot hold two renderers) and returns it; its material is a new one for the caller
    /// to set.
    /// </summary>
    public static MeshRenderer CreateMeshRenderer(SpriteRenderer spriteRenderer)
    {
        GameObject meshObject = new GameObject(spriteRenderer.name + "Mesh");
        meshObject.layer = spriteRenderer.gameObject.layer;
        meshObject.transform.SetParent(spriteRenderer.transform, false);
        meshObject.AddComponent<MeshFilter>().mesh = Convert(spriteRenderer);
        MeshRenderer meshRenderer = meshObject.AddComponent<MeshRenderer>();
        meshRenderer.sortingLayerName = spriteRenderer.sortingLayerName;
        meshRenderer.sortingOrder = spriteRenderer.sortingOrder;
        return meshRenderer;
    }
}
