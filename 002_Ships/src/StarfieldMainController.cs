using UnityEngine;

/// <summary>
/// The combat scene's background: the texture of its renderer scrolls down at speed, and its
/// first child holds the star particles. The player ship and the walls are put under it. OnStop
/// brings the scroll to rest and OnStart back to speed, each within updateVelocityTime seconds.
/// </summary>
public class StarfieldMainController : MonoBehaviour
{
    /// <summary>
    /// Texture offset per second.
    /// </summary>
    public float speed = 0.1f;
    public float updateVelocityTime = 0.5f;

    private Renderer background;
    private float currentSpeed;
    private float targetSpeed;

    private void Awake()
    {
        background = GetComponent<Renderer>();
        currentSpeed = speed;
        targetSpeed = speed;
    }

    public void OnStart()
    {
        targetSpeed = speed;
    }

    public void OnStop()
    {
        targetSpeed = 0f;
    }

    private void Update()
    {
        // The scroll speed changes by speed / updateVelocityTime per second; a time of zero
        // changes it at once.
        float step = updateVelocityTime > 0f
            ? speed / updateVelocityTime * Time.deltaTime
            : Mathf.Abs(targetSpeed - currentSpeed);
        if (currentSpeed < targetSpeed)
            currentSpeed = Mathf.Min(currentSpeed + step, targetSpeed);
        else
            currentSpeed = Mathf.Max(currentSpeed - step, targetSpeed);

        if (background != null)
            background.material.mainTextureOffset += new Vector2(0f, currentSpeed * Time.deltaTime);
    }
}
