/*
 * Inspector references for the equipment slots, each a button and image pair, plus where the
 * current fighter is placed.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentConstructor : MonoBehaviour
{
    public Button gunBtn;
    public Image gunImage;
    public Button shieldBtn;
    public Image shieldImage;
    public Button tacticBtn;
    public Image tacticImage;
    public Button spellBtn;
    public Image spellImage;
    public Button universalBtn;
    public Image universalImage;

    [Space(10)]
    public Transform fighterParent;
    public GameObject currentFighter;
}
