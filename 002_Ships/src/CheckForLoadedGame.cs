/*
 * Disables the load button when neither the campaign combat save nor the skirmish combat save
 * exists. It also watches for a five-key chord that wires the debug button to load MainScene in
 * the Roguelite group.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckForLoadedGame : MonoBehaviour
{
    public Button loadGame;
    private bool cheatOn;
    public Button debugButton;

    /// <summary>
    /// Not a Unity callback; the button's state changes only when this is called.
    /// </summary>
    public void Init()
    {
        if (!Common.manager.SaveManager.IsSaveExist("campaignCombat")
            && !Common.manager.SaveManager.IsSaveExist("skirmishCombat"))
        {
            loadGame.interactable = false;
        }
    }

    private void Update()
    {
        if (!cheatOn && Input.GetKey(KeyCode.LeftShift) 
                     && Input.GetKey(KeyCode.LeftAlt)
                     && Input.GetKey(KeyCode.LeftControl)
                     && Input.GetKey(KeyCode.W)
                     && Input.GetKey(KeyCode.N))
        {
            debugButton.onClick.AddListener(() => Common.manager.gameSceneManager.LoadSceneByName("MainScene", SceneGroups.Roguelite, false));
            // Keeps the listener from being added again on every frame while the keys stay held.
            cheatOn = true;
        }
    }
}
