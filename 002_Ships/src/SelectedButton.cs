/*
 * Highlights the child button for the part that the ship data holds for this object's group. On
 * each UpgradeShip event it reads the ShipData field named after the group by reflection and finds
 * the child button whose name is that value with spaces added. The previous button gets its
 * inactive sprite back and becomes clickable again; the chosen one gets selectSprite and is made
 * unclickable. lastData and lastButton keep track of the current choice.
 */
using UnityEngine;
using UnityEngine.UI;
internal class SelectedButton : MonoBehaviour
{
    public enum UIGroups
    {
        Frame,
        LeftEngine,
        RightEngine,
        FrontGun,
        Generator,
        Teleport,
        WeaponAmplifier,
        AdaptiveShield,
        Launcher,
        Shield,
        ECM,
        Cloacking
    }


    private string groupNameAsInSave
    {
        get
        {
            var name = group.ToString();
            // Lowercases only the first letter, so LeftEngine becomes "leftEngine", which must
            // match a ShipData field name exactly for GetField to find it.
            return char.ToLower(name[0]) + name.Substring(1);
        }
    }
    public UIGroups group;
    public Sprite selectSprite;
    public Sprite alternativeSelect;
    public Sprite deactiveSprite;
    /// <summary>
    /// The last value shown; null means nothing is selected, so the next non-"Null" value always
    /// selects a button.
    /// </summary>
    private int? lastData;
    private readonly InteractableButton lastButton = new InteractableButton();
    
    #region alt

    /// <summary>
    /// Adds a space before each character that is not lowercase, then drops the first character.
    /// "LeftEngine" becomes " Left Engine" and then "Left Engine", so names are expected to start
    /// with an uppercase letter.
    /// </summary>
    private string AddSpaces(string reference)
    {
        var answ = "";
        foreach (var c in reference)
        {
            if (char.IsLower(c))
            {
                answ += c;
            }
            else
            {
                answ += " "+c;
            }
        }

        answ = answ.Substring(1);
        return answ;
    }

    #endregion

    private void Awake()
    {
        FindObjectOfType<UIShipConstructor>().UpgradeShip += ReloadButton;
    }

    
    private void ReloadButton(ShipData newData)
    {
        var value = newData.GetType().GetField(groupNameAsInSave).GetValue(newData);
        // A field value whose text is "Null" clears the selection instead of looking up a child.
        if (!value.ToString().Equals("Null"))
        {
            // An unchanged value leaves the buttons as they are, so repeated upgrade events cause
            // no sprite changes.
            if (lastData != (int)value)
            { 
                lastData = (int) value;
                if (!lastButton.IsNull())
                {
                    lastButton.SetSprite(deactiveSprite, true);
                }
                
                // The child's name must equal the value's name with spaces, for example "Left
                // Engine".
                lastButton.Change(transform.Find(AddSpaces(value.ToString())).GetComponent<Button>());
                lastButton.SetSprite(selectSprite, false);
            }

        }
        else
        {
            Clear();
        }
    }

    public void Clear()
    {
        // Resetting lastData means the same value selects its button again on the next reload.
        lastData = null;
        if (!lastButton.IsNull())
        {
            lastButton.SetSprite(deactiveSprite, true);
            lastButton.Clear();
        }
    }
    
    /// <summary>
    /// A replaceable holder for the selected Button; the holder itself is readonly and created
    /// once, and only the Button it holds changes.
    /// </summary>
    private class InteractableButton
    {
        private Button _but;

        public bool interactivle
        {
            set => _but.interactable = value;
        }

        public void Change(Button but) => _but = but;
        public void Change(AlternativeButton but) => _but = but;
        public bool IsNull() => _but == null;

        public void SetSprite(Sprite sprite, bool active)
        {
            interactivle = active;
            _but.image.sprite = sprite;
        }

        public void Clear()
        {
            _but = null;
        }
    }
    
}
