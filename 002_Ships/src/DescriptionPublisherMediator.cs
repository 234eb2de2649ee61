/*
 * Fills a DescriptionPublisher's header and text keys from the game object's name and pushes them
 * to the ship constructor's description panel on pointer enter, clearing the panel on exit. Start
 * either registers the description at once or waits for the publisher's RegisterSignal. It also
 * hooks the AlternativeButton's destroy signal, when that component exists, to hide the
 * description label. GetSettingsForDescription picks the keys by description group, and the
 * pointer handlers leave the panel alone when the publisher is popup-only.
 */
using System;
using UnityEngine;

public class DescriptionPublisherMediator : IDescriptionPublisherMediator
{
    private DescriptionPublisher viewDescription;
    private AlternativeButton button;
    
    public void Start ()
    {
        viewDescription = GetComponent<DescriptionPublisher>();
        
        // With autoActivate the description is registered during Start; otherwise registration
        // waits until the publisher dispatches RegisterSignal.
        if (viewDescription.autoActivate) 
        {
            RegisterDescription(viewDescription);
        }
        else
        {
            viewDescription.RegisterSignal.AddListener(Register);
        }
        
        button = GetComponent<AlternativeButton>();

        if (button)
        {
            button.DestroyButton.AddListenerOnTop(Destroy);
        }
    }

    void Register()
    {
        RegisterDescription(viewDescription);
    }

    void Destroy()
    {
        // Unity's overloaded bool checks also treat a publisher or label that was already
        // destroyed as missing.
        if (viewDescription && viewDescription.descriptionLable)
        {
            viewDescription.descriptionLable.gameObject.SetActive(false);
        }
    }

    public override void GetSettingsForDescription()
    {
        if (viewDescription.descriptionGroup != descriptionGroups.Null)
        {
            if (viewDescription.descriptionGroup == descriptionGroups.Enemy)
            {
                // For enemies the header is localized from the object name, and the text key is
                // built from that localized header before the help line is appended to it.
                viewDescription.descriptionHeader = Mgl.I18n.Instance.__(gameObject.name);
                viewDescription.descriptionText = "text_" + viewDescription.descriptionHeader;
            
                // The help text key is the lowercased name plus a suffix, e.g. an object named
                // "Drone" looks up "drone_help_text".
                viewDescription.descriptionHeader += "\n" + Mgl.I18n.Instance.__(((gameObject.name)+"_help_text").ToLower());
            
                viewDescription.descriptionHeaderAlter = gameObject.name;
                viewDescription.descriptionAlterText = "text_alter_" + viewDescription.descriptionHeaderAlter;
            }
            else
            {
                // The group comes from the parent's name minus its last character, e.g. a parent
                // named "Engines" gives "Engine"; Enum.Parse throws ArgumentException when that
                // text is not a descriptionGroups member.
                viewDescription.descriptionGroup = (descriptionGroups) System.Enum.Parse(typeof(descriptionGroups), transform.parent.name.Remove(transform.parent.name.Length-1));
                viewDescription.descriptionHeader = gameObject.name;
                viewDescription.descriptionText = "text_" + viewDescription.descriptionHeader; 
            
                viewDescription.descriptionHeaderAlter = gameObject.name;
                viewDescription.descriptionAlterText = "text_alter_" + viewDescription.descriptionHeaderAlter;
            }
        }
        else
        {
            // Without a group the raw object name serves as the header, with "text_" and
            // "text_alter_" prefixes forming the two text keys.
            viewDescription.descriptionHeader = gameObject.name;
            viewDescription.descriptionText = "text_" + viewDescription.descriptionHeader; 
            
            viewDescription.descriptionHeaderAlter = gameObject.name;
            viewDescription.descriptionAlterText = "text_alter_" + viewDescription.descriptionHeaderAlter;
        }
    }

    public override void PointerEnterWithHint()
    {
        if (!viewDescription.OnlyPopup)
        {
            // The alternative text is sent only when isShowAlter is set; every call in this class
            // passes an empty fifth argument.
            if (viewDescription.isShowAlter)
            {
                Constructor.Manager.UIShipConstructor.UpdateDescription(viewDescription.descriptionGroup.ToString(), viewDescription.descriptionHeader, viewDescription.descriptionText, viewDescription.descriptionAlterText, "");

            }
            else
            {
                Constructor.Manager.UIShipConstructor.UpdateDescription(viewDescription.descriptionGroup.ToString(), viewDescription.descriptionHeader, viewDescription.descriptionText, "", "");

            }
        }
        
        base.PointerEnterWithHint();
    }

    public override void PointerEnterWithoutHint()
    {
        // Same panel update as the hinted case, but the base handler is not called afterwards.
        if (!viewDescription.OnlyPopup)
        {
            if (viewDescription.isShowAlter)
            {
                Constructor.Manager.UIShipConstructor.UpdateDescription(viewDescription.descriptionGroup.ToString(), viewDescription.descriptionHeader, viewDescription.descriptionText, viewDescription.descriptionAlterText, "");
            }
            else
            {
                Constructor.Manager.UIShipConstructor.UpdateDescription(viewDescription.descriptionGroup.ToString(), viewDescription.descriptionHeader, viewDescription.descriptionText, "", "");
            }
        }
        
    }

    public override void PointerExitWithHint()
    {
        if (!viewDescription.OnlyPopup)
        {
            // Five empty strings clear the constructor's description panel.
            Constructor.Manager.UIShipConstructor.UpdateDescription("", "", "", "", "");
        }
        
        base.PointerExitWithHint();
    }

    public override void PointerExitWithoutHint()
    {
        if (!viewDescription.OnlyPopup)
        {
            Constructor.Manager.UIShipConstructor.UpdateDescription("", "", "", "", "");
        }
        
        base.PointerExitWithoutHint();
    }
}
