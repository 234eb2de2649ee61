/*
 * Shows a hover hint for combat objects, using the combat manager's hint transform as the shared
 * label and placing it at the mouse position. Unity adds the required mediator component alongside
 * it.
 */
using UnityEngine;
using UI;

[RequireComponent(typeof(CombatDescriptionPublisherMediator))]
public class CombatDescriptionPublisher : IDescriptionPublisher
{
    public Transform __descriptionLable;
    public LocaledText description;
    public string descriptionAlterText;
    public string descriptionText;
    public string descriptionHpAndDmgText;
    public LocaledText header;

    public bool isInstalled;

    public bool isShowAlter;

    /// <summary>
    /// Resolves the label lazily: it uses the cached label, then the serialized field, and only
    /// then fetches the combat manager's hint, which starts hidden. Unity's null check also treats
    /// destroyed objects as missing.
    /// </summary>
    public override Transform descriptionLable
    {
        get
        {
            if (!_descriptionLable)
            {
                if (!__descriptionLable)
                {
                    __descriptionLable = Combat.Manager.hint;
                    __descriptionLable.gameObject.SetActive(false);
                }

                _descriptionLable = __descriptionLable;
            }

            return _descriptionLable;
        }
    }

    public override Vector3 hintPos
    {
        get
        {
            // Setting z to 100 makes ScreenToWorldPoint return the point 100 units in front of the
            // main camera, below the cursor.
            var pos = Input.mousePosition;
            pos.z = 100f;
            return Camera.main.ScreenToWorldPoint(pos);
        }
    }

    protected void OnDisable()
    {
        if (_descriptionLable)
            _descriptionLable.gameObject.SetActive(false);
        var t = transform.root;
    }

    protected void OnDestroy()
    {
        // Resets its own installed state and label reference only when at most one publisher is
        // still found.
        if (FindObjectsOfType<CombatDescriptionPublisher>().Length <= 1)
        {
            isInstalled = false;
            __descriptionLable = null;
        }
    }
}
