/*
 * Enables the start-combat button and its effect only when a ship slot exists for the current
 * combat type. The check runs once in Start and again on each UpgradeShip event from the ship
 * constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartCombatButtonActivator : MonoBehaviour
{
    public bool isButtonActive;

    public Button StartButton;
    public GameObject activateEffect;
    // Start is called before the first frame update
    protected void Start()
    {
         
        var shipConstructor = FindObjectOfType<UIShipConstructor>();
        shipConstructor.UpgradeShip += ActivateStart;
        
        // Only EternalBattle and WarpNine run an initial check here; any other type keeps the
        // button state from the scene until the first UpgradeShip event.
        switch (GameManager.instance.CurrentType)
        {
            case CombatType.EternalBattle :
                ActivateStart(Common.manager.SaveManager.LoadCurrentSaveData().skirmishShipData); 
                break;
            case CombatType.WarpNine :
                ActivateStart(Common.manager.SaveManager.LoadCurrentSaveData().warpNineShipData); 
                break;
        }
        
    }

    /// <summary>
    /// The ship data passed in is not read; the result depends only on whether a save slot exists
    /// for GameManager.instance.CurrentType.
    /// </summary>
    void ActivateStart(ShipData newData)
    {
        if (Common.manager.SaveManager.IsShipSlotExist(GameManager.instance.CurrentType)) Activate();
        else Deactivate();
    }

    /// <summary>
    /// The effect, the button's interactable flag and isButtonActive are set together, so all three
    /// agree.
    /// </summary>
    public void Deactivate()
    {
        activateEffect.SetActive(false);
        StartButton.interactable = false;
        isButtonActive = false;
    }

    public void Activate()
    {
        activateEffect.SetActive(true);
        StartButton.interactable = true;
        isButtonActive = true;
    }
}
