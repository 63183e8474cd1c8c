/*
 * Singleton holding build and user settings: Init copies selected fields from the Config prefab's
 * component onto this instance, then fills a KConfigData component from the ConfigData prefab.
 * Fields that LoadConfig does not copy keep their values on this instance.
 */
using UnityEngine;

public class KConfig : KMonoSingletonGeneratable<KConfig>
{
    public enum eBUILD_TYPE
    {
        WOOKWON,
        DEV_EXTERNAL,

        DEV,
        QA,

        SERVICE
    }

    public eBUILD_TYPE m_targetServer   = eBUILD_TYPE.DEV;
    public string m_PID;
    public bool m_resetPID;
    public bool m_usePrologue;

    public string m_userName;
    public int m_userLevel              = 1;
    public int m_userDiamond            = 100;
    public int m_userGold               = 1000;

    public ulong m_currentChampionID    = 1;
    public KChampInspector[] m_champDatas;

    [HideInInspector]
    public KConfigData m_cfgData;

    public const string PID_KEY = "LOW_PID_KEY";

    public bool Init()
    {
        LoadConfig();
        LoadConfigData();
        return true;
    }

    void LoadConfig()
    {
        GameObject config = Resources.Load( "Config" ) as GameObject;
        KConfig cfg = config.GetComponent<KConfig>();

        // Only the target server, PID, reset flag, prologue flag, user name and champion data are
        // taken from the prefab.
        m_targetServer = cfg.m_targetServer;
        
        m_PID = cfg.m_PID;
        m_resetPID = cfg.m_resetPID;

        // With the reset flag on, the saved PID_KEY entry is deleted from PlayerPrefs on every
        // Init.
        if( true == m_resetPID )
        {
            PlayerPrefs.DeleteKey( PID_KEY );
        }

        m_usePrologue = cfg.m_usePrologue;

        m_userName = cfg.m_userName;
        // Arrays are references, so this shares the prefab's champion array instead of copying it.
        m_champDatas = cfg.m_champDatas;
    }
    
    void LoadConfigData()
    {
        // Adds the component only once; a later Init reuses it and overwrites its fields.
        if( null == m_cfgData )
        {
            m_cfgData = gameObject.AddComponent<KConfigData>();
        }

        GameObject config = Resources.Load( "ConfigData" ) as GameObject;
        KConfigData cfg = config.GetComponent<KConfigData>();
        cfg.Clone( ref m_cfgData );
    }

    [System.Serializable]
    public class KChampInspector
    {
        public ulong m_ID;
        public int m_index;
        public int m_champLevel;
        public KItemInspector[] m_items = new KItemInspector[ 8 ];
    }
        
    [System.Serializable]
    public struct KItemInspector
    {
        public eITEM_SLOT m_type;
        public int m_index;
    }
}
