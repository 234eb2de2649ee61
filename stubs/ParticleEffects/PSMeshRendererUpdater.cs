// Stand-in for PSMeshRendererUpdater, the KriptoFX effect script (global namespace) that fits an
// effect's particle systems to an object's mesh: UpdateMeshEffect makes every particle system under
// the effect emit from the target's shape and plays them. The target's shape is its sprite (the first
// sprite renderer in it or its children), taken as a quad over the sprite's bounds in the renderer's
// local space; a target without one leaves the systems as they are.
using UnityEngine;

public class PSMeshRendererUpdater : MonoBehaviour
{
	public void UpdateMeshEffect(GameObject target)
	{
		SpriteRenderer renderer = target.GetComponentInChildren<SpriteRenderer>();
		if (!renderer || renderer.sprite == null)
			return;
		Bounds bounds = renderer.sprite.bounds;
		Vector3 min = bounds.min, max = bounds.max;
		Mesh mesh = new Mesh();
		mesh.name = renderer.sprite.name;
		mesh.vertices = new[] { new Vector3(min.x, min.y, 0f), new Vector3(min.x, max.y, 0f), new Vector3(max.x, max.y, 0f), new Vector3(max.x, min.y, 0f) };
		mesh.uv = new[] { new Vector2(0f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f), new Vector2(1f, 0f) };
		mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ParticleSystem.ShapeModule shape = ps.shape;
			shape.enabled = true;
			shape.shapeType = ParticleSystemShapeType.Mesh;
			shape.mesh = mesh;
			ps.Play(false);
		}
	}
}
