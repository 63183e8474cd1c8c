/*
 * Persists player settings in PlayerPrefs, each under its own key, with booleans stored as 1 or 0
 * and the language stored as the enum member name. Every getter reads PlayerPrefs again and
 * overwrites its backing field, so the fields only mirror the last read or write and PlayerPrefs
 * holds the real value. The Sound and Music setters also push the new value into KSoundManager
 * before saving it.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
/// <summary>
/// KSettingManager 설정창 관련된 것들을 가지고 있다.
/// </summary>
public class KSettingManager : KMonoSingletonGeneratable<KSettingManager>
{
    #region Members

    /// <summary>
    /// Backing copies of the stored values; they are refreshed on every get, so reading a field
    /// directly skips PlayerPrefs and may see an older value.
    /// </summary>
    bool m_sound;
    bool m_music;
    bool m_notification;
    bool m_vibration;
    bool m_chat;
    bool m_lowResolution;
    bool m_powerSavingMode;
    eLANGUAGE m_language;

    bool m_autoSkillEnable;
    bool m_autoSkill;
    bool m_autoHpPotion;
    bool m_autoMpPotion;

    /// <summary>
    /// Fixed values exposed read-only through Version and ID; nothing in this class changes them.
    /// </summary>
    string m_version = "1.0.0";
    string m_ID = "g00000000000000000000";
    #endregion
    #region Methods

    public string Version
    {
        get { return m_version; }
    }

    public string ID
    {
        get { return m_ID; }
    }

    public bool Sound
    {
        get {
            // Defaults to on when the key was never saved; only the stored value 1 counts as on,
            // so any other integer reads as off.
            m_sound = PlayerPrefs.GetInt("KEY_SETTING_SOUND", 1) == 1;
            return m_sound;
        }
        set {
            m_sound = value;
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySound = m_sound;
            // Turning sound off also stops every sound already playing; turning it on only sets
            // PlaySound and starts nothing.
            if (!m_sound) {
                KMonoSingletonGeneratable<KSoundManager>.Instance.StopAllSound();
            }
            PlayerPrefs.SetInt("KEY_SETTING_SOUND", m_sound ? 1 : 0);
        }
    }

    public bool Music
    {
        get {
            m_music = PlayerPrefs.GetInt("KEY_SETTING_MUSIC", 1) == 1;
            return m_music;
        }
        set {
            m_music = value;
            KMonoSingletonGeneratable<KSoundManager>.Instance.OnBGM = m_music;
            // Besides toggling OnBGM, all background music volume is set to full (1) when music is
            // on and to silent (0) when off.
            if (m_music) {
                KMonoSingletonGeneratable<KSoundManager>.Instance.SetVolumeAllBGM(1f);
            }
            else {
                KMonoSingletonGeneratable<KSoundManager>.Instance.SetVolumeAllBGM(0f);
            }
            PlayerPrefs.SetInt("KEY_SETTING_MUSIC", m_music ? 1 : 0);
        }
    }

    public bool Notification
    {
        get
        {
            m_notification = PlayerPrefs.GetInt("KEY_SETTING_PUSH", 1) == 1;
            return m_notification;
        }
        set
        {
            m_notification = value;
            PlayerPrefs.SetInt("KEY_SETTING_PUSH", m_notification ? 1 : 0);
        }
    }

    public bool Vibration
    {
        get {
            m_vibration = PlayerPrefs.GetInt("KEY_SETTING_VIBRATION", 1) == 1;
            return m_vibration;
        }
        set {
            m_vibration = value;
            PlayerPrefs.SetInt("KEY_SETTING_VIBRATION", m_vibration ? 1 : 0);
        }
    }

    public bool Chat
    {
        get { 
            m_chat = PlayerPrefs.GetInt("KEY_SETTING_CHAT", 1) == 1;
            return m_chat;
        }
        set {
            m_chat = value;
            PlayerPrefs.SetInt("KEY_SETTING_CHAT", m_chat ? 1 : 0);
        }
    }

    public bool LowResolution
    {
        get {
            // Low resolution and power saving default to off (0), unlike sound, music, push,
            // vibration and chat, which default to on.
            m_lowResolution = PlayerPrefs.GetInt("KEY_SETTING_LOWRESOLUTION", 0) == 1;
            return m_lowResolution;
        }
        set {
            m_lowResolution = value;
            PlayerPrefs.SetInt("KEY_SETTING_LOWRESOLUTION", m_lowResolution ? 1 : 0);
        }
    }

    public bool PowerSavingMode
    {
        get {
            m_powerSavingMode = PlayerPrefs.GetInt("KEY_SETTING_POWERSAVINGMODE", 0) == 1;
            return m_powerSavingMode;
        }
        set {
            m_powerSavingMode = value;
            PlayerPrefs.SetInt("KEY_SETTING_POWERSAVINGMODE", m_powerSavingMode ? 1 : 0);
        }
    }

    public eLANGUAGE Language
    {
        get {
            // With no saved value the default name "Korean" is parsed; Enum.Parse throws
            // ArgumentException if the stored string is not a member name of eLANGUAGE.
            m_language = (eLANGUAGE)Enum.Parse(typeof(eLANGUAGE), PlayerPrefs.GetString("KEY_SETTING_LANGUAGE", "Korean"));
            return m_language;
        }
        set {
            m_language = value;
            PlayerPrefs.SetString("KEY_SETTING_LANGUAGE", m_language.ToString());
        }
    }

    public bool AutoSkillEnable
    {
        get
        {
            // Both auto-skill flags default to off, while the two auto-potion flags further down
            // default to on.
            m_autoSkillEnable = PlayerPrefs.GetInt("KEY_SETTING_AUTO_SKILL_ENABLE", 0) == 1;
            return m_autoSkillEnable;
        }
        set
        {
            m_autoSkillEnable = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_SKILL_ENABLE", m_autoSkillEnable ? 1 : 0);
        }
    }

    public bool AutoSkill
    {
        get
        {
            m_autoSkill = PlayerPrefs.GetInt("KEY_SETTING_AUTO_SKILL", 0) == 1;
            return m_autoSkill;
        }
        set
        {
            m_autoSkill = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_SKILL", m_autoSkill ? 1 : 0);
        }
    }

    public bool AutoHpPotion
    {
        get {
            m_autoHpPotion = PlayerPrefs.GetInt("KEY_SETTING_AUTO_HP_POTION", 1) == 1;
            return m_autoHpPotion;
        }
        set {
            m_autoHpPotion = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_HP_POTION", m_autoHpPotion ? 1 : 0);
        }
    }

    public bool AutoMpPotion
    {
        get {
            m_autoMpPotion = PlayerPrefs.GetInt("KEY_SETTING_AUTO_MP_POTION", 1) == 1;
            return m_autoMpPotion;
        }
        set {
            m_autoMpPotion = value;
            PlayerPrefs.SetInt("KEY_SETTING_AUTO_MP_POTION", m_autoMpPotion ? 1 : 0);
        }
    }
    public bool Init()
    {
        // Keeps the device screen from dimming or sleeping while the app runs; the method always
        // reports success.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        return true;
    }

    #endregion
}
