using UnityEngine;

/// <summary>
/// Base of the pooled objects: the physics components they use every frame, looked up once.
/// </summary>
public class CachedComponents : MonoBehaviour
{
    private Rigidbody2D cachedRigidbody2D;
    private Collider2D cachedCollider2D;

    public new Rigidbody2D rigidbody2D
    {
        get
        {
            if (cachedRigidbody2D == null)
                cachedRigidbody2D = GetComponent<Rigidbody2D>();
            return cachedRigidbody2D;
        }
    }

    public new Collider2D collider2D
    {
        get
        {
            if (cachedCollider2D == null)
                cachedCollider2D = GetComponent<Collider2D>();
            return cachedCollider2D;
        }
    }
}
