/*
 * Persistent app root: sets the screen resolution and starts analytics on Awake, initialises the
 * manager singletons in a fixed order on Start, and ticks some of them each frame. m_tick counts
 * frames and lets buffs ignore repeated hits within one frame. It also wraps pausing through
 * Time.timeScale and handles the app being sent to the background.
 */
using UnityEngine;

public class KApp : KMonoSingleton<KApp>
{
    /// <summary>
    /// Frame counter raised once per Update; buffs compare against it to act at most once per
    /// frame.
    /// </summary>
    public int m_tick;
    string m_bundleVersion;
    int m_bundleVesionCode;
    float deltaTime;

    public string BundleVersion
    {
        get { return m_bundleVersion; }
        set { m_bundleVersion = value; }
    }

    public int BundleVersionCode
    {
        get { return m_bundleVesionCode; }
        set { m_bundleVesionCode = value; }
    }

    void Awake()
    {
        int width = 720;
        // Height keeps the screen's aspect at a width of 720; multiplying before the integer
        // division keeps precision, e.g. 1080 by 1920 gives 1920*720/1080 = 1280.
        int height = Screen.height * width / Screen.width;

        Screen.SetResolution(width, height, true);

        m_tick = 0;

        DontDestroyOnLoad(gameObject);

        SA.Analytics.Google.Manager.StartTracking() ;
    }

    void Start ()
    {
        KMonoSingletonGeneratable<KConfig>.Instance.Init();
        KMonoSingletonGeneratable<KSettingManager>.Instance.Init();
        KMonoSingletonGeneratable<KNetwork>.Instance.Init();
        KMonoSingletonGeneratable<KCameraManager>.Instance.Init();
        KMonoSingletonGeneratable<KSoundManager>.Instance.Init();
        KMonoSingletonGeneratable<KVisualFxManager>.Instance.Init();
        KMonoSingletonGeneratable<KGUI>.Instance.Init();
        KMonoSingletonGeneratable<KSceneManager>.Instance.Init();
        KMonoSingletonGeneratable<KActorManager>.Instance.Init();
        KMonoSingletonGeneratable<KJudgeManager>.Instance.Init();
        KMonoSingletonGeneratable<KGameManager>.Instance.Init();
        KMonoSingletonGeneratable<KInputSystem>.Instance.Init();
        KMonoSingletonGeneratable<KMy>.Instance.Init();
        KMonoSingletonGeneratable<KIndicator>.Instance.Init();
        KMonoSingletonGeneratable<KChattingManager>.Instance.Init();
        KMonoSingletonGeneratable<KShopManager>.Instance.Init();
        KMonoSingletonGeneratable<KAdsManager>.Instance.Init();
        KMonoSingletonGeneratable<KAttackManager>.Instance.Init();
        KMonoSingletonGeneratable<KMailManager>.Instance.Init();
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.Init();
        KMonoSingletonGeneratable<KAchievementManager>.Instance.Init();
        KMonoSingletonGeneratable<KQuestManager>.Instance.Init();
        KMonoSingletonGeneratable<KGuideSystem>.Instance.Init();
        KMonoSingletonGeneratable<KEventManager>.Instance.Init();
        KMonoSingletonGeneratable<KHelpSystem>.Instance.Init();
        KMonoSingletonGeneratable<KBillingSystem>.Instance.Init();

        KMonoSingletonGeneratable<KDebugSystem>.Instance.Init();
    }

    void Update ()
    {
        ++m_tick;

        UpdateFPS();
        // Only these six managers are ticked from here, in this order, after the frame counter and
        // the frame time average.
        KMonoSingletonGeneratable<KNetwork>.Instance.Tick();
        KMonoSingletonGeneratable<KIndicator>.Instance.Tick();
        KMonoSingletonGeneratable<KSceneManager>.Instance.Tick();
        KMonoSingletonGeneratable<KSoundManager>.Instance.Tick();
        KMonoSingletonGeneratable<KGUI>.Instance.Tick();
        KMonoSingletonGeneratable<KGuideSystem>.Instance.Tick();
    }

    public void AppUpdate()
    {
        // Opens the store page for the app and then exits.
        Application.OpenURL("market://details?id=com.example.game");
        Quit();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void Pause()
    {
        // Freezes scaled time; Execute restores it to 1.
        Time.timeScale = 0f;
    }

    public void Execute()
    {
        Time.timeScale = 1f;
    }

    void UpdateFPS()
    {
        // Exponential moving average of frame time with weight 0.1, e.g. an average of 0.016 and a
        // frame of 0.026 give 0.017.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    public void OnApplicationPause( bool pause )
    {
        // Only going to the background is handled, and only in the GAME and TOWER scenes; resuming
        // does nothing here.
        if( pause )
        {
            eSCENE_TYPE sceneType = KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType();
            switch( sceneType )
            {
            case eSCENE_TYPE.GAME:
                KMonoSingletonGeneratable<KGameManager>.Instance.Pause();
                break;
            case eSCENE_TYPE.TOWER:
                KMonoSingletonGeneratable<KTowerManager>.Instance.Pause();
                break;
            }
        }
    }
}
