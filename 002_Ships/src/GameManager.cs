/*
 * Keeps one GameManager alive across scene loads and exposes game-wide state: the serialized game
 * type, the current and previous combat type and a damage-UI flag. It also derives the screen
 * corners in world space and the frustum planes from the first Camera it finds, and looks a camera
 * up again whenever the cached reference is missing or destroyed.
 */
using UnityEngine;

/// <summary>
///     GameManager controls game logic.
/// </summary>
/// <remarks>Store game objects to prevent repeated calls of singletons..</remarks>
public class GameManager : MonoBehaviour, IGameManager
{
    [SerializeField] private GameType gameType;
    public static GameManager instance;

    public bool ShowDamageUI { get; set; } = false;

    protected void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    //screen corners in World coordinates
    private Camera _camera;
    /// <summary>
    /// Unity's bool test treats a destroyed camera as false, so each getter refreshes once the old
    /// camera is gone.
    /// </summary>
    private Camera camera;
    private Plane[] _frustumPanels;

    public Vector3 bottomLeft
    {
        get
        {
            if (!camera)
                RecalculateData();

            // The Vector2 converts with z = 0, so each corner is taken at zero distance from the
            // camera.
            return camera.ScreenToWorldPoint(new Vector2(0, 0));
        }
    }

    public Vector3 bottomRight
    {
        get
        {
            if (!camera)
                RecalculateData();

            return camera.ScreenToWorldPoint(new Vector2(camera.pixelWidth, 0));
        }
    }

    public Vector3 topLeft
    {
        get
        {
            if (!camera)
                RecalculateData();

            return camera.ScreenToWorldPoint(new Vector2(0, camera.pixelHeight));
        }
    }

    public Vector3 topRight
    {
        get
        {
            if (!camera)
                RecalculateData();

            return camera.ScreenToWorldPoint(new Vector2(camera.pixelWidth, camera.pixelHeight));
        }
    }

    public Plane[] frustumPanels
    {
        get
        {
            if (!camera)
                RecalculateData();

            return _frustumPanels;
        }
    }

    public CombatType CurrentType { get; set; }
    public CombatType LastType { get; set; }

    public GameType GameType => gameType;

    private void RecalculateData()
    {
        camera = FindObjectOfType<Camera>();
        // The planes are computed only here, so they match the camera's pose when it was found and
        // do not follow later movement.
        _frustumPanels = GeometryUtility.CalculateFrustumPlanes(camera);
    }
}
