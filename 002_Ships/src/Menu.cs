using UnityEngine;

/// <summary>
/// All menu screens should derive from this class and not from MonoBehaviour.
/// This allows menus to be accessed statically from any script after Awake() runs.
/// </summary>
public abstract class Menu<T> : Menu where T : Menu<T>
{
    /// <summary>
    /// Static instance of this menu screen.
    /// Only one of this menu screen type should in existence at a time.
    /// </summary>
    public static T Instance { get; private set; }

    /// <summary>
    /// base.Awake runs first, even on a duplicate that is then destroyed.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // A second screen of the same type destroys its GameObject, and the first stays as
        // Instance.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = (T) this;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Opens the menu.
    /// </summary>
    public static void Open()
    {
        // Silently does nothing while either MenuManager or this screen is missing.
        if (MenuManager.Instance != null && Instance != null)
            MenuManager.Instance.OpenMenu(Instance);
    }

    /// <summary>
    /// Closes the menu.
    /// </summary>
    public static void Close()
    {
        // CloseMenu takes no argument, so it closes MenuManager's current menu, not necessarily T.
        if (MenuManager.Instance != null && Instance != null)
            MenuManager.Instance.CloseMenu();
    }
    
    /// <summary>
    /// Close all menu
    /// </summary>
    public static void CloseAll()
    {
        // Closes every open menu, but only when this screen type has an instance.
        if(MenuManager.Instance != null && Instance != null)
            MenuManager.Instance.CloseAllMenu();
    }

    public static bool isVisible
    {
        // Reads activeSelf, so a screen under an inactive parent still counts as visible; Instance
        // must exist.
        get { return Instance.gameObject.activeSelf; }
    }
}

/// <summary>
/// All menu screens should derive from this class.
/// Menu<T> is preferred over this.
/// </summary>
[RequireComponent(typeof(Canvas))]
public abstract class Menu : MonoBehaviour
{
    /// <summary>
    /// Called when the object is initialized.
    /// </summary>
    protected virtual void Awake()
    {
    }

    /// <summary>
    /// Called after Awake().
    /// </summary>
    protected virtual void Start()
    {
    }

    /// <summary>
    /// Called when this menu screen is destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// Shows this menu screen if it is hidden.
    /// </summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides this menu screen if it is visible (will not destroy the GameObject).
    /// </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Warning: Make sure to override this function to not close the menu screen, this disables the back button.
    /// </summary>
    public virtual void OnBackPressed()
    {
        // The default back action closes MenuManager's current menu.
        if (MenuManager.Instance != null)
            MenuManager.Instance.CloseMenu();
    }
}
