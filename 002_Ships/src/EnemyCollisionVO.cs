/*
 * Pairs a game object with the object it collided with; the constructor takes the main object
 * first.
 */
using UnityEngine;

public class EnemyCollisionVO
{
    public GameObject collisionGameObject;
    public GameObject gameObject;

    public EnemyCollisionVO(GameObject gObject, GameObject collisionGObject)
    {
        this.gameObject = gObject;
        this.collisionGameObject = collisionGObject;
    }
}
