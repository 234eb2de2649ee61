// Stand-in for PSSpriteRenderer, the KriptoFX effect script (global namespace) that fits an effect's
// particle systems to a sprite: UpdateSpriteEffect makes every particle system under the effect emit
// from the target's sprite renderer and plays them; StopDefaultPS stops them and unbinds them from the
// sprite, back to their own shape, as an effect taken again from a pool starts.
using UnityEngine;

public class PSSpriteRenderer : MonoBehaviour
{
	public void UpdateSpriteEffect(GameObject target)
	{
		SpriteRenderer sprite = target.GetComponentInChildren<SpriteRenderer>();
		if (!sprite)
			return;
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ParticleSystem.ShapeModule shape = ps.shape;
			shape.enabled = true;
			shape.spriteRenderer = sprite;
			ps.Play(false);
		}
	}

	public void StopDefaultPS()
	{
		foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
		{
			ps.Stop();
			ParticleSystem.ShapeModule shape = ps.shape;
			shape.spriteRenderer = null;
		}
	}
}
