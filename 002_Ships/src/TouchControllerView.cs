/*
 * Holds references to the touch buttons read by TouchControllerMediator, yet destroys its own
 * GameObject in Awake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TouchControllerView : MonoBehaviour
{
    public TouchButton leftMovementBtn;
    public TouchButton rightMovementBtn;
    public TouchButton mainShootBtn;
    public TouchButton alterShootBtn;
    public TouchButton spellBtn;
    public TouchButton changeWeaponBtn;
    public Button pauseBtn;

    private void Awake()
    {
        Destroy(gameObject);
    }
}
