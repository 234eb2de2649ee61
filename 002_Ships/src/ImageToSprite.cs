/*
 * On Awake, makes the particle system emit from a mesh built from the sibling Image's sprite,
 * stopping the system while the shape changes and restarting it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ParticleSystem), typeof(Image))]
public class ImageToSprite : MonoBehaviour
{
    private ParticleSystem partSys;

    void Awake()
    {
        partSys = GetComponent<ParticleSystem>();
        Image image = GetComponent<Image>();

        partSys.Stop();

        ParticleSystem.ShapeModule parts = partSys.shape;
        parts.shapeType = ParticleSystemShapeType.Mesh;

        Mesh mesh = SpriteToMesh.Convert(image.sprite);
        parts.mesh = mesh;

        partSys.Play();
    }
}
