/*
 * Shows each help screen once per device. Four PlayerPrefs flags, all true when missing, record
 * whether the lobby, play, inventory and character help is still pending. CheckHelp maps index 1
 * to 4 onto one flag, opens that help if it is pending and clears the flag so it won't show again;
 * any other index does nothing. OpenHelp creates the help window, plays a sound, fills the window
 * from the data manager's help group for the index, and pauses the app when asked.
 */
using UnityEngine;

/// <summary>
/// One help page: title, image name and description text.
/// </summary>
public class KHelpData
{
    public string m_title;
    public string m_imageName;
    public string m_description;
}

public class KHelpSystem : KMonoSingletonGeneratable<KHelpSystem> {
    public bool HelpLobby
    {
        // Stored as the int 1 or 0; a missing key reads as 1, so the help shows on first run.
        get { return PlayerPrefs.GetInt("HELP_LOBBY", 1) == 1; }
        set { PlayerPrefs.SetInt("HELP_LOBBY",value ? 1 : 0); }
    }

    public bool HelpPlay
    {
        get { return PlayerPrefs.GetInt("HELP_PLAY", 1) == 1; }
        set { PlayerPrefs.SetInt("HELP_PLAY", value ? 1 : 0); }
    }

    public bool HelpInventory
    {
        get { return PlayerPrefs.GetInt("HELP_INVEN", 1) == 1; }
        set { PlayerPrefs.SetInt("HELP_INVEN", value ? 1 : 0 ); }
    }

    public bool HelpCharacter
    {
        get { return PlayerPrefs.GetInt("HELP_CHARACTER",1) == 1; }
        set { PlayerPrefs.SetInt("HELP_CHARACTER", value ? 1 : 0 ); }
    }

    public bool Init()
    {
        return true;
    }

    public void CheckHelp(int index)
    {
        bool isHelp = false;
        switch (index)
        {
            case 1:
                isHelp = HelpLobby;
                if (isHelp)
                {
                    OpenHelp(index, false);
                    HelpLobby = false;
                }
                break;

            case 2:
                isHelp = HelpPlay;
                if (isHelp)
                {
                    // Of the four cases, only the in-play help pauses the game.
                    OpenHelp(index, true);
                    HelpPlay = false;
                }
                break;
            case 3:
                isHelp = HelpInventory;
                if (isHelp)
                {
                    OpenHelp(index, false);
                    HelpInventory =false;
                }
                break;
            case 4:
                isHelp = HelpCharacter;
                if (isHelp)
                {
                    OpenHelp(index, false);
                    HelpCharacter = false;
                }
                break;
        }
        
    }

    public void OpenHelp(int index, bool pause = false)
    {
        // The window has to be created before HelpWindow is used two lines below.
        KMonoSingletonGeneratable<KGUI>.Instance.CreateUIHelp();
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
        KMonoSingletonGeneratable<KGUI>.Instance.HelpWindow.SetHelpData(KMonoSingletonGeneratable<KDataManager>.Instance.GetHelpDataGroup(index));
        if( pause )
        {
            KMonoSingleton<KApp>.Instance.Pause();
        }
    }
}
