/*
 * Serializable user settings for audio, display, locale and first-run flags. The constructor calls
 * Clear, which turns vsync on, sets full screen, 1920x1080 at 60 Hz, zero for all four volumes, an
 * empty controlSave and the RU locale. Clear does not touch qualityLevel, isShowDamageUI or the
 * first-run and update flags.
 */
using System;
using UnityEngine;

[Serializable]
public class CommonSettings
{
    public float bgMusicVolume;
    public string controlSave;
    public float effectVolume;
    public bool isNeedSwitchStartHintOff;
    public bool isShowDamageUI;
    public bool isVSync;
    public bool isWindowMode;
    public Mgl.I18n.Locales locale;

    public float masterVolume;
    public int qualityLevel;
    public int refreshRate;
    public Vector2 resolution;
    public float uiVolume;
    public bool macOSInfo;
    public bool needUpdateSettingsv4 = true;
    public bool firstRunRoguelite = true;
    public bool firstRunConstructor = true;

    public CommonSettings()
    {
        Clear();
    }

    public void Clear()
    {
        isVSync = true;
        isWindowMode = false;
        // All volumes reset to 0 rather than to a full level.
        bgMusicVolume = 0f;
        effectVolume = 0f;
        uiVolume = 0f;
        masterVolume = 0f;

        isNeedSwitchStartHintOff = false;

        controlSave = string.Empty;

        resolution = new Vector2(1920, 1080);
        refreshRate = 60;
        macOSInfo = false;
        locale = Mgl.I18n.Locales.RU;
    }
}
