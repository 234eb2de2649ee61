/*
 * Holds the settings popup's widget references. SettingsMediator fetches this view with
 * GetComponent and wires it up, and RequireComponent keeps the mediator on the same object. The
 * view also carries the resolution list the mediator fills, and it signals its own destruction so
 * the mediator can save.
 */
using DG.Tweening;
using KVNVisualNovel;
using UnityEngine;
using UnityEngine.UI;
using Dropdown = UnityEngine.UI.Dropdown;
using Slider = UnityEngine.UI.Slider;

[RequireComponent(typeof(SettingsMediator))]
public class SettingsView : BasePopup
{
    #region Locale
    public Dropdown languageDropdown;
    #endregion

    #region Quality
    [Space(10)]
    public Dropdown qualityDropdown;
    #endregion

    #region Volume
    [Space(10)]
    public Slider masterVolumeSlider;
    public Slider bgVolumeSlider;
    public Slider effectsVolumeSlider;
    public Slider uiVolumeSlider;
    #endregion

    #region Resolution
    [Space(10)]
    public Dropdown resolutionDropdown;
    /// <summary>
    /// Filled by ResolutionStart; entry i matches dropdown option i.
    /// </summary>
    public Resolution[] avalaibleResolution;
    public GameObject resWarning;
	public Button exitBtn;
    public bool isMessageAlreadyShown;
    #endregion

    #region PauseHint
    [Space(10)]
    public Toggle pauseHintButton;
    #endregion
    
    #region DowngradeButton
    [Space(10)]
    public Color activateColorButton;
    public Color deactivateColorButton;

    [Space(10)]
    public Toggle VSyncButton;
	
	[Space(10)]
    public Toggle WindowModeButton;

    public Toggle showDamageUIBtn;
    
    #endregion

    public Button returnBtn;
    public Button resetBtn;
    public Button controlsBtn;

    /// <summary>
    /// Unity calls this when the object is destroyed. The mediator's OnDestroyClick listener then
    /// saves the settings.
    /// </summary>
    protected void OnDestroy()
    {
        OnDestroySignal.Dispatch();
    }

    /// <summary>
    /// Created along with the view, so the mediator can subscribe to it in Start.
    /// </summary>
    public Signal OnDestroySignal = new Signal();
}
