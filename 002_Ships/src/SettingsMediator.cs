/*
 * Runs the settings popup. Start finds the SettingsView on the same object and attaches handlers
 * to its dropdowns, sliders, toggles and buttons. It then calls the *Start methods, which load
 * stored values into those widgets. Each change handler writes the new value into the object
 * returned by SaveManager.LoadSettings and applies it to QualitySettings, Screen, I18n,
 * musicManager or gameManager. When the view is destroyed it dispatches OnDestroySignal, and
 * OnDestroyClick saves the settings. OnTick closes the screen when the menu input is pressed.
 */
using System.Linq;
using DG.Tweening;
using I2.Loc;
using InControl;
using Mgl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Dropdown = UnityEngine.UI.Dropdown;


public class SettingsMediator : BasePopupMediator
{
    /// <summary>
    /// Set by GetComponent in Start. SettingsView's RequireComponent keeps both components on one
    /// GameObject.
    /// </summary>
    private SettingsView view;

    #region Base Implementations

    public void Start()
    {
        view = GetComponent<SettingsView>();

        // OnTick is polled through the shared tick signal until Destroy removes it.
        Common.TickUpdateSignal.AddListener(OnTick);

        view.OnDestroySignal.AddListener(OnDestroyClick);
        view.resolutionDropdown.onValueChanged.AddListener(ChangeResolution);
        view.languageDropdown.onValueChanged.AddListener(ChangeLanguage);
        view.qualityDropdown.onValueChanged.AddListener(ChangeQuality);
        view.masterVolumeSlider.onValueChanged.AddListener(SetMasterVolume);
        view.bgVolumeSlider.onValueChanged.AddListener(SetBGVolume);
        view.uiVolumeSlider.onValueChanged.AddListener(SetUIVolume);
        view.effectsVolumeSlider.onValueChanged.AddListener(SetEffectsVolume);
        view.WindowModeButton.isOn = Common.manager.SaveManager.LoadSettings().isWindowMode;
        if (view.WindowModeButton != null)
        {
            view.WindowModeButton.onValueChanged.AddListener(SwitchWindowMode);
        }

        view.VSyncButton.onValueChanged.AddListener(SwitchVerticalSyncronisation);

        view.pauseHintButton.onValueChanged.AddListener(SwitchPauseHint);

        view.returnBtn.onClick.AddListener(Return);
        view.resetBtn.onClick.AddListener(ResetSettings);
        view.controlsBtn.onClick.AddListener(LoadControls);

        view.showDamageUIBtn.onValueChanged.AddListener(OnShowDamageUI);
		
		// Each of these controls also gets OnAudioButtonClick, added after its own handler, so the
		// two run in that order.
		if (view.WindowModeButton != null)
	    view.WindowModeButton.onValueChanged.AddListener(OnAudioButtonClick);
		// Application.Quit has no effect inside the editor.
		view.exitBtn.onClick.AddListener(() => Application.Quit());
        view.VSyncButton.onValueChanged.AddListener(OnAudioButtonClick);
        view.pauseHintButton.onValueChanged.AddListener(OnAudioButtonClick);
        view.returnBtn.onClick.AddListener(OnAudioButtonClick);
        view.resetBtn.onClick.AddListener(OnAudioButtonClick);
        view.controlsBtn.onClick.AddListener(OnAudioButtonClick);
        view.showDamageUIBtn.onValueChanged.AddListener(OnAudioButtonClick);
        
        // These initializers run after every listener is attached. Writing a value into a widget
        // therefore calls its change handler whenever the value differs from the widget's current
        // one. For example, VolumeStart setting a slider runs SetMasterVolume.
        LocaleStart();
        QualityStart();
        VolumeStart();
        ResolutionStart();
        PauseHintStart();
        VSyncStart();
        WindowModeStart();
        ShowDamageUIStart();
    }

    /// <summary>
    /// Removes the tick listener so OnTick stops polling after the popup is gone, along with the
    /// button, damage-UI and destroy-signal listeners.
    /// </summary>
    public void Destroy()
    {
        view.returnBtn.onClick.RemoveListener(Return);
        view.resetBtn.onClick.RemoveListener(ResetSettings);
        view.controlsBtn.onClick.RemoveListener(LoadControls);
        view.showDamageUIBtn.onValueChanged.RemoveListener(OnShowDamageUI);
        
        Common.TickUpdateSignal.RemoveListener(OnTick);

        view.OnDestroySignal.RemoveListener(OnDestroyClick);
    }
    #endregion
    
    private void Return() => Menu<SettingsScreen>.Close();
    private void LoadControls() => Common.LoadControlsSceneSignal.Dispatch();


    /// <summary>
    /// Writes defaults into the widgets rather than into the settings object, so each value reaches
    /// storage and the engine through the handlers wired in Start. A slider value of 1 becomes 0
    /// dB, because 20·log10(1) = 0.
    /// </summary>
    public void ResetSettings()
    {
        view.bgVolumeSlider.value = 1;
        view.effectsVolumeSlider.value = 1;
        view.masterVolumeSlider.value = 1;
        view.uiVolumeSlider.value = 1;
        // The resolution is reset only in fullscreen, to the last entry of avalaibleResolution,
        // which ChangeResolution then applies.
        if (Screen.fullScreen)
        {
            view.resolutionDropdown.value = view.avalaibleResolution.Length - 1;
        }

        if (Common.manager.SaveManager.LoadSettings().isNeedSwitchStartHintOff)
        {
            view.pauseHintButton.isOn = true;
        }

        // Options.Count is one past the last index. The dropdown clamps it to its last option, so
        // the last name in QualitySettings.names is selected.
        view.qualityDropdown.value = view.qualityDropdown.options.Count;
    }

    private void OnTick()
    {
        // activeSelf stops a hidden popup from closing. WasPressed is true only on the tick the
        // menu action goes down, so one press closes once.
        if (view.gameObject.activeSelf && Common.manager.controls.controlActions.menu.WasPressed)
        {
            Return();
        }
    }

    /// <summary>
    /// Called when SettingsView.OnDestroy dispatches OnDestroySignal. It persists whatever the
    /// handlers wrote into the settings object.
    /// </summary>
    protected void OnDestroyClick()
    {
        Common.manager.SaveManager.Save(Common.manager.SaveManager.LoadSettings(), SaveManager.CloudFileName, "settings");
    }

    private void LocaleStart()
    {
        // The stored locale enum is one ahead of the dropdown index, and ChangeLanguage adds the 1
        // back. For example, a stored locale of 2 selects option 1.
        var index = (int) Common.manager.SaveManager.LoadSettings().locale - 1;
        view.languageDropdown.value = index;
        view.languageDropdown.RefreshShownValue();
    }

    private void QualityStart()
    {
        // The options are rebuilt from QualitySettings.names, so a dropdown index equals a quality
        // level index. ChangeQuality passes that index straight to SetQualityLevel.
        var names = QualitySettings.names;
        view.qualityDropdown.options.Clear();
        view.qualityDropdown.AddOptions(names.ToList());
        view.qualityDropdown.value = Common.manager.SaveManager.LoadSettings().qualityLevel;
    }

    private void VolumeStart()
    {
        // Stored volumes are in decibels. DBtoVolume converts them to the linear value the sliders
        // hold.
        view.masterVolumeSlider.value = DBtoVolume(Common.manager.SaveManager.LoadSettings().masterVolume);
        view.bgVolumeSlider.value = DBtoVolume(Common.manager.SaveManager.LoadSettings().bgMusicVolume);
        view.effectsVolumeSlider.value = DBtoVolume(Common.manager.SaveManager.LoadSettings().effectVolume);
        view.uiVolumeSlider.value = DBtoVolume(Common.manager.SaveManager.LoadSettings().uiVolume);
    }

    private void ResolutionStart()
    {
        // When no resolutions are reported, the else branch lists only the current one and
        // disables the dropdown.
        if (Screen.resolutions.Length > 0)
        {
            view.avalaibleResolution = Screen.resolutions;
            // The saved size and refresh rate are rebuilt as a Resolution so they can be matched
            // by their text form.
            var currentRes = new Resolution
            {
                width = (int) Common.manager.SaveManager.LoadSettings().resolution.x,
                height = (int) Common.manager.SaveManager.LoadSettings().resolution.y,
                refreshRate = Common.manager.SaveManager.LoadSettings().refreshRate
            };

            var strResolutions = new System.Collections.Generic.List<string>();

            foreach (var resolution in view.avalaibleResolution)
            {
                strResolutions.Add(ResToString(resolution));
            }

            view.resolutionDropdown.AddOptions(strResolutions);

            // Matching uses the ResToString text, so width, height and refresh rate must all
            // agree. FindIndex returns -1 when no listed mode matches.
            view.resolutionDropdown.value = strResolutions.FindIndex(x => x == ResToString(currentRes));
            view.isMessageAlreadyShown = false;
        }
        else
        {
            view.resolutionDropdown.options.Add(new Dropdown.OptionData(
                ResToString(Screen.currentResolution)));
            view.resolutionDropdown.RefreshShownValue();
            view.resolutionDropdown.interactable = false;
        }

        // Selecting the saved entry above may have run ChangeResolution, which shows the warning.
        // Hiding it last keeps the warning off when the popup opens.
        view.resWarning.SetActive(false);
    }

    private void PauseHintStart()
    {
        view.pauseHintButton.isOn = Common.manager.SaveManager.LoadSettings().isNeedSwitchStartHintOff;
    }

    private void VSyncStart()
    {
        // Only a vSyncCount of exactly 1 shows as on; 0 or 2 show as off.
        view.VSyncButton.isOn = QualitySettings.vSyncCount == 1;
    }

    private void WindowModeStart()
    {
        // The toggle means windowed, the inverse of Screen.fullScreen. This runs after Start's
        // assignment from the saved isWindowMode, so the actual screen state decides the final
        // value.
        view.WindowModeButton.isOn = !Screen.fullScreen;
    }
	
	private void ShowDamageUIStart()
    {
        view.showDamageUIBtn.isOn = Common.manager.SaveManager.LoadSettings().isShowDamageUI;
    }
    

    #region Сhange Settings

    public void ChangeQuality(int value)
    {
        // SetQualityLevel also applies that level's own vSync count. The saved isVSync is
        // therefore re-applied afterwards so the VSync toggle's choice still holds.
        Common.manager.SaveManager.LoadSettings().qualityLevel = value;
        QualitySettings.SetQualityLevel(value);
        QualitySettings.vSyncCount = Common.manager.SaveManager.LoadSettings().isVSync ? 1 : 0;
    }

    /// <summary>
    /// All four volume setters share this conversion. For example, a slider at 0.5 gives
    /// 20·log10(0.5) ≈ -6.02 dB, which is stored in the settings and pushed to musicManager.
    /// </summary>
    public void SetBGVolume(float value)
    {
        var dB = VolumeToDB(value);
        Common.manager.SaveManager.LoadSettings().bgMusicVolume = dB;
        Common.manager.musicManager.bgVolume = dB;
    }

    public void SetMasterVolume(float value)
    {
        var dB = VolumeToDB(value);
        Common.manager.SaveManager.LoadSettings().masterVolume = dB;
        Common.manager.musicManager.masterVolume = dB;
    }

    public void SetEffectsVolume(float value)
    {
        var dB = VolumeToDB(value);
        Common.manager.SaveManager.LoadSettings().effectVolume = dB;
        Common.manager.musicManager.effectVolume = dB;
    }

    public void SetUIVolume(float value)
    {
        var dB = VolumeToDB(value);
        Common.manager.SaveManager.LoadSettings().uiVolume = dB;
        Common.manager.musicManager.uiVolume = dB;
    }

    public void ChangeLanguage(int value)
    {
        // Inverse of LocaleStart: dropdown option 0 is stored as locale 1.
        Common.manager.SaveManager.LoadSettings().locale = (I18n.Locales) (value + 1);
        I18n.SetLocale(Common.manager.SaveManager.LoadSettings().locale);
    }

    public void ChangeResolution(int value)
    {
        // The dropdown index maps directly into avalaibleResolution, which ResolutionStart filled
        // in the same order as the options.
        var resolution = view.avalaibleResolution[value];
        Common.manager.SaveManager.LoadSettings().resolution = new Vector2(resolution.width, resolution.height);
        Common.manager.SaveManager.LoadSettings().refreshRate = resolution.refreshRate;
        // Fullscreen is the opposite of the saved window-mode flag. After the warning is shown,
        // the change is announced through ChangeResolutionSignal.
        Screen.SetResolution(resolution.width, resolution.height,
            !Common.manager.SaveManager.LoadSettings().isWindowMode, resolution.refreshRate);
        view.resWarning.SetActive(true);
        Common.ChangeResolutionSignal.Dispatch();
    }

    public void SwitchPauseHint(bool isActive)
    {
        Common.manager.SaveManager.LoadSettings().isNeedSwitchStartHintOff = isActive;
        var colorBlock = view.pauseHintButton.colors;
        view.pauseHintButton.colors = colorBlock;
    }

    public void SwitchWindowMode(bool isActive)
    {
        // Reapplies the saved size with fullscreen set to !isActive, so a toggle that is on means
        // windowed. The flag is saved after the screen call.
        Screen.SetResolution((int) Common.manager.SaveManager.LoadSettings().resolution.x,
            (int) Common.manager.SaveManager.LoadSettings().resolution.y, !isActive);
        Common.manager.SaveManager.LoadSettings().isWindowMode = isActive;
        var colorBlock = view.WindowModeButton.colors;
        view.WindowModeButton.colors = colorBlock;
    }

    public void SwitchVerticalSyncronisation(bool isActive)
    {
        // Sets the engine value from isActive so it matches the toggle and the saved flag.
        QualitySettings.vSyncCount = isActive ? 1 : 0;
        Common.manager.SaveManager.LoadSettings().isVSync = isActive;
        var colorBlock = view.VSyncButton.colors;
        view.VSyncButton.colors = colorBlock;
    }

    private void OnShowDamageUI(bool isActive)
    {
        // Keeps the saved flag and gameManager's live ShowDamageUI in step.
        Common.manager.SaveManager.LoadSettings().isShowDamageUI = isActive;
        Common.manager.gameManager.ShowDamageUI = isActive;
        var colorBlock = view.showDamageUIBtn.colors;
        view.showDamageUIBtn.colors = colorBlock;
    }
    

    #endregion

    private string ResToString(Resolution res)
    {
        // For example, 1920 by 1080 at 60 Hz becomes "1920x1080 60Hz". ResolutionStart also uses
        // this text as the key for finding the saved resolution.
        return string.Format("{0}x{1} {2}Hz", res.width, res.height, res.refreshRate);
    }

    private float DBtoVolume(float dB)
    {
        // Inverse of VolumeToDB: 10^(dB/20). 0 dB gives 1, and -6 dB gives about 0.5.
        return Mathf.Pow(10, dB / 20f);
    }

    private float VolumeToDB(float volume)
    {
        // Computes 20·log10(volume). A volume of 1 gives 0 dB, 0.1 gives -20 dB, and 0 gives
        // negative infinity because Log10(0) is -Infinity.
        return Mathf.Log10(volume) * 20;
    }
}
