/*
 * Builds and runs the game's NGUI interface as a singleton: two UI roots, each with its own
 * orthographic camera (a background one on the UI_BG layer drawn first, and a main one on the UI
 * layer), plus a stack of windows. Each screen creator clones a prefab under the main root and
 * hands it to PushWindow, which blocks input notification on every stacked window and leaves only
 * the newest one live; PopWindow destroys a window and re-enables whichever is then on top.
 * Message boxes go onto the same stack with rising sorting orders and remove themselves through
 * DestroyMessageBox when a button is clicked, while short notices are queued and shown one at a
 * time with a fade. Init must run before the creators because they attach to the root it builds,
 * and Tick, called repeatedly, drains the notice queue and handles the Escape key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The typed window fields below are filled by the matching CreateUI method and are not reset by
/// PopWindow, so after a pop they refer to a destroyed component, which Unity's overloaded ==
/// treats as null.
/// </summary>
public class KGUI : KMonoSingletonGeneratable<KGUI>
{
    /// <summary>
    /// One queued notice; AddSimpleMessage fills it and TickSimpleMessage consumes it in arrival
    /// order.
    /// </summary>
    private class KSimpleMessage
    {
        public string m_caption;
        public string m_message;
    }

    /// <summary>
    /// Base sorting order for message boxes; each new box adds the running m_messageBoxDepth
    /// counter to it, so the first box gets 1000, the next 1001, and so on.
    /// </summary>
    private const int DEPTH_UI_EX = 1000;
    /// <summary>
    /// Sorting order for the notice panel, below every message box (900 &lt; 1000), so a dialog
    /// always covers a notice.
    /// </summary>
    private const int DEPTH_SIMPLE_MB_EX = 900;

    /// <summary>
    /// The single reusable notice object; its active flag doubles as the "notice showing" signal
    /// that TickSimpleMessage waits on.
    /// </summary>
    private GameObject m_goSimpleMsg = null;

    /// <summary>
    /// Background root built by InitBG; it starts inactive and is toggled only through SetActiveBG.
    /// </summary>
    private GameObject m_goRootBG = null;
    /// <summary>
    /// Main root; every window, message box, notice, title, input and indicator prefab is attached
    /// beneath it.
    /// </summary>
    private GameObject m_goRoot = null;
    private GameObject m_goCamera = null;
    /// <summary>
    /// Assigned first by InitBG and then overwritten in Init, so after Init it refers to the main
    /// root's UIRoot.
    /// </summary>
    private UIRoot m_root = null;
    private Camera m_guiCamera = null;

    /// <summary>
    /// Full-screen curtain texture; Init sets it opaque and SetScreenCurtain fades it.
    /// </summary>
    private UITexture m_texCurtain = null;

    /// <summary>
    /// A counter that only grows, feeding message-box sorting orders so that later boxes draw over
    /// earlier ones even after some have closed.
    /// </summary>
    private int m_messageBoxDepth = 0;

    /// <summary>
    /// When true, Tick ignores Escape and SetBlockNotify does nothing; change it only through
    /// SetBlockUIInput so the windows' notify states stay in step with it.
    /// </summary>
    private bool m_blockUIInput = false;

    /// <summary>
    /// The title and input objects are cloned by CoTitle and CoInput and destroyed by RemoveTitle
    /// and RemoveInput; they are not windows and never enter m_windows.
    /// </summary>
    private GameObject m_goTitle = null;
    private GameObject m_goInput = null;

    //. 팝업을 포함한 모든 창
    private List<KWindow> m_windows = new List<KWindow>();

    //. 심플 메세지 박스
    private List<KSimpleMessage> m_simpleMessages = new List<KSimpleMessage>();

    private List<GameObject> m_messageBoxs = new List<GameObject>();

    //. 실제 담고 있는 창들..
    private KBagWindow m_bagWindow = null;
    private KLoadingWindow m_loadingWindow = null;
    private KItemWindow m_itemWindow = null;
    private KLobbyWindow m_lobbyWindow = null;
    private KCharacterWindow m_characterWindow = null;
    private KInventoryWindow m_inventoryWindow = null;
    private KForgeWindow m_forgeWindow = null;
    private KStatWindow m_statWindow = null;
    private KGameWindow m_gameWindow = null;
    private KChattingWindow m_chattingWindow = null;
    private KQuestWindow m_questWindow = null;
    private KMailWindow m_mailWindow = null;
    private KAchieveWindow m_achieveWindow = null;
    private KHelpWindow m_helpWindow = null;
    private KMasteryWindow m_masteryWindow = null;
    private KGambleWindow m_gambleWindow = null;
    private KTowerWindow m_towerWindow = null;
    private KPackageWindow m_packageWindow = null;
    private KPackageRewardWindow m_packageRewardWindow = null;
    private KRankWindow m_rankWindow = null;
    private KEventWindow m_eventWindow = null;

    /// <summary>
    /// These accessors return whatever the last matching CreateUI call stored and are null before
    /// that call.
    /// </summary>
    public KTowerWindow TowerWindow { get { return m_towerWindow; } }
    public KGambleWindow GambleWindow { get { return m_gambleWindow; } }
    public KMasteryWindow MasteryWindow { get { return m_masteryWindow; } }
    public KItemWindow ItemWindow { get { return m_itemWindow; } }
    public KLoadingWindow LoadingWindow { get { return m_loadingWindow; } }
    public KBagWindow BagWindow { get { return m_bagWindow; } }

    public KLobbyWindow LobbyWindow { get { return m_lobbyWindow; } }
    public KCharacterWindow CharacterWindow { get { return m_characterWindow; } }

    public KInventoryWindow InventoryWindow { get { return m_inventoryWindow; } }
    public KStatWindow StatWindow { get { return m_statWindow; } }
    public KForgeWindow ForgeWindow { get { return m_forgeWindow; } }

    public KGameWindow GameWindow { get { return m_gameWindow; } }
    public KChattingWindow ChattingWindow { get { return m_chattingWindow; } }
    public KQuestWindow QuestWindow { get { return m_questWindow; } }
    public KMailWindow MailWindow { get { return m_mailWindow; } }
    public KAchieveWindow AchieveWindow { get { return m_achieveWindow; } }
    public KHelpWindow HelpWindow { get { return m_helpWindow; } }
    public KPackageWindow PackageWindow { get { return m_packageWindow; } }
    public KPackageRewardWindow PackageRewardWindow { get { return m_packageRewardWindow; } }
    public KRankWindow RankWindow { get { return m_rankWindow; } }
    public KEventWindow EventWindow { get { return m_eventWindow; } }

    public GameObject Title { get { return m_goTitle; } }
    public GameObject Joystick { get { return m_goInput; } }

    /// <summary>
    /// Builds the background root, then the main root with its GUI camera and the curtain screen,
    /// and returns true unconditionally; it must run before any CreateUI or Co method, since those
    /// attach under m_goRoot.
    /// </summary>
    public bool Init()
    {
        //. bg
        InitBG();

        //. ui root
        m_goRoot = new GameObject("ui root");
        KUtil.AttachNode(gameObject, m_goRoot);

        m_root = m_goRoot.AddComponent<UIRoot>();
        // ConstrainedOnMobiles with fitWidth and fitHeight scales the 720x1280 layout to fit the
        // screen on mobile devices; InitBG uses the same settings so both layers line up.
        m_root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
        m_root.fitWidth = true;
        m_root.fitHeight = true;

        m_root.manualWidth = 720;
        m_root.manualHeight = 1280;


        m_goRoot.AddComponent<UIPanel>();

        // The body is kinematic with gravity off, so the physics engine never moves the root; the
        // background root gets the same setup.
        Rigidbody _rigidbody = m_goRoot.AddComponent<Rigidbody>();
        _rigidbody.useGravity = false;
        _rigidbody.isKinematic = true;

        //. camera
        m_goCamera = new GameObject("gui camera");
        // NGUI's UICamera requires a Camera, so adding it brings one in and the GetComponent on
        // the next line finds it.
        m_goCamera.AddComponent<UICamera>();
        m_guiCamera = m_goCamera.GetComponent<Camera>();
        // Clearing only depth lets the background camera's image (drawn earlier at depth -2 with a
        // solid clear) show through, and this camera draws over it at depth 1.
        m_guiCamera.clearFlags = CameraClearFlags.Depth;
        // Renders only the UI layer; SetLayer below applies that layer to the whole tree, and the
        // message-box methods set it explicitly on their own clones.
        m_guiCamera.cullingMask = (1 << LayerMask.NameToLayer("UI"));
        m_guiCamera.orthographic = true;
        m_guiCamera.orthographicSize = 1.0f;
        // Near -10 and far 10 keep widgets visible anywhere within ten units in front of or behind
        // the camera plane.
        m_guiCamera.nearClipPlane = -10f;
        m_guiCamera.farClipPlane = 10.0f;
        m_guiCamera.depth = 1f;

        KUtil.AttachNode(m_goRoot, m_goCamera);

        float designWidth = 720f;
        float designHeight = 1152f;

        float defWidth = (designWidth > Screen.width) ? designWidth : Screen.width;
        float defHeight = (designHeight > Screen.height) ? designHeight : Screen.width;

        GameObject popupObj;
        popupObj = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root screen");


        KUtil.AttachNodeIdentity(m_goRoot, popupObj);
        m_texCurtain = KUtil.FindComponentByName<UITexture>(popupObj, "curtain");
        // Starting fully opaque hides the screen until SetScreenCurtain(false) fades the curtain
        // out.
        m_texCurtain.alpha = 1f;

        // Applied after the root screen is attached, so the recursive layer change also covers the
        // camera and the curtain clone.
        KUtil.SetLayer(m_goRoot, LayerMask.NameToLayer("UI"), true);

        // Leaves UI input blocked at startup; the stack is empty here, so SetBlockNotify returns
        // early and only the flag is set, and Escape stays inert until SetBlockUIInput(false) is
        // called.
        SetBlockUIInput(true);

        return true;
    }

    /// <summary>
    /// Mirrors Init for a separate background layer: its camera has depth -2 and a solid-colour
    /// clear, so it renders first and wipes the frame before the main GUI camera draws on top.
    /// </summary>
    private void InitBG()
    {
        m_goRootBG = new GameObject("ui root bg");
        KUtil.AttachNode(gameObject, m_goRootBG);

        m_root = m_goRootBG.AddComponent<UIRoot>();
        m_root.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
        m_root.fitWidth = true;
        m_root.fitHeight = true;
        m_root.manualWidth = 720;
        m_root.manualHeight = 1280;

        m_goRootBG.AddComponent<UIPanel>();

        Rigidbody _rigidbody = m_goRootBG.AddComponent<Rigidbody>();
        _rigidbody.useGravity = false;
        _rigidbody.isKinematic = true;


        GameObject goCamera = new GameObject("gui bg camera");
        goCamera.AddComponent<UICamera>();
        Camera camera = goCamera.GetComponent<Camera>();
        camera.clearFlags = CameraClearFlags.SolidColor;
        camera.cullingMask = (1 << LayerMask.NameToLayer("UI_BG"));
        camera.orthographic = true;
        camera.orthographicSize = 1.0f;
        camera.nearClipPlane = -10f;
        camera.farClipPlane = 10.0f;
        camera.depth = -2f;

        KUtil.AttachNode(m_goRootBG, goCamera);

        GameObject goBG = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root bg");
        KUtil.AttachNodeIdentity(m_goRootBG, goBG);

        // Every node of the background tree goes to UI_BG so that only the background camera sees
        // it; the root is then left inactive until SetActiveBG(true).
        KUtil.SetLayer(m_goRootBG, LayerMask.NameToLayer("UI_BG"), true);
        m_goRootBG.SetActive(false);

    }

    public void Tick()
    {
        // Notices advance before the input check, so queued notices still appear while input is
        // blocked.
        TickSimpleMessage();

        //. 입력이 막혀 있으면 처리하지 않는다.
        if (m_blockUIInput)
            return;

        // In Unity, KeyCode.Escape also reports the Android back button, so this branch handles
        // both.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape never closes the bottom-most stacked window; with only one window left,
            // Escape instead offers to quit, and only in the lobby scene.
            if (m_windows.Count > 1)
            {
                KWindow w = m_windows[m_windows.Count - 1];

                // DoClose runs before the pop with a null sender, so a box from ShowMessageBox
                // that has a cancel handler runs that handler on Escape, just as if Cancel were
                // pressed.
                if (w.DoClose != null)
                    w.DoClose(null);

                PopWindow();
            }
            else if (KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.LOBBY)
            {
                // The quit prompt has no cancel handler, so its DoClose stays unset and both
                // Escape and Cancel simply close it; a second Escape finds two windows and pops
                // the prompt.
                KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, "알  림", "게임을 종료하시겠습니까?",
                                 delegate(GameObject sender)
                                 {
                                     KMonoSingleton<KApp>.Instance.Quit();
                                 }, null);


            }
        }
    }

    /// <summary>
    /// Counts only stacked windows, message boxes included; the chatting and quest windows, pushed
    /// without blockNotify, are not counted.
    /// </summary>
    public int GetWindowCount()
    {
        return m_windows.Count;
    }

    public void SetActiveBG(bool active)
    {
        m_goRootBG.SetActive(active);
    }

    public IEnumerator CoTitle()
    {
        // The title object is attached hidden and stays hidden until something activates it
        // through Title; the method then yields one frame.
        m_goTitle = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root title");
        KUtil.AttachNodeIdentity(m_goRoot, m_goTitle);
        m_goTitle.SetActive(false);
        yield return null;
    }

    public IEnumerator CoGame()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root game");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        // The game root is pushed as a normal stacked window, which blocks whatever was on top
        // before it.
        m_gameWindow = PushWindow<KGameWindow>(go);
        yield return null;
    }

    public IEnumerator CoInput()
    {
        m_goInput = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root input");

        // Panel depth -1 puts the input layer below panels at NGUI's default depth of 0 in draw
        // order.
        m_goInput.GetComponent<UIPanel>().depth = -1;
        KUtil.AttachNodeIdentity(m_goRoot, m_goInput);
        yield return null;
    }

    /// <summary>
    /// Writes the same state to every stacked window and ignores m_blockUIInput; unlike
    /// SetBlockNotify, passing false unblocks all windows rather than only the top one.
    /// </summary>
    public void SetAllBlock(bool block)
    {
        for (int i = 0; i < m_windows.Count; ++i)
        {
            m_windows[i].SetBlockNotify(block);
        }
    }

    /// <summary>
    /// The order of the two steps matters because SetBlockNotify returns early while the flag is
    /// set: when blocking, the windows are notified before the flag goes up; when unblocking, the
    /// flag is cleared first so the top window can be reactivated.
    /// </summary>
    public void SetBlockUIInput(bool block)
    {
        if (block)
        {
            SetBlockNotify(block);
            m_blockUIInput = block;
        }
        else
        {
            m_blockUIInput = block;
            SetBlockNotify(block);
        }
    }

    /// <summary>
    /// Blocks every stacked window and, for false, then unblocks only the top one; with three
    /// windows and false, indices 0 and 1 end blocked and index 2 is live. It does nothing while UI
    /// input is blocked or the stack is empty.
    /// </summary>
    public void SetBlockNotify(bool block)
    {
        if (m_blockUIInput)
            return;

        if (m_windows.Count < 1)
            return;

        for (int i = 0; i < m_windows.Count; ++i)
        {
            m_windows[i].SetBlockNotify(true);
        }

        if (!block)
        {
            m_windows[m_windows.Count - 1].SetBlockNotify(false);
        }
    }


    /// <summary>
    /// Adds T to the given object, initialises it and makes it live. With blockNotify true, every
    /// window already on the stack is blocked and the new one is appended, so it becomes the target
    /// of Escape and PopWindow(). With false, the window is initialised and live but never enters
    /// the stack, so Escape, PopWindow and the block methods all leave it alone.
    /// </summary>
    public T PushWindow<T>(GameObject go, bool blockNotify = true) where T : KWindow
    {
        T window = go.AddComponent<T>();
        window.Init();

        if (blockNotify)
        {
            for (int i = 0; i < m_windows.Count; ++i)
            {
                m_windows[i].SetBlockNotify(true);
            }

            m_windows.Add(window);
        }

        // Both stacked and unstacked windows go through SetBlockNotify(false), UpdateWindow and
        // Complete, in this order, after Init.
        window.SetBlockNotify(false);
        window.UpdateWindow();
        window.Complete();

        return window;
    }

    /// <summary>
    /// Releases and destroys the top window, then reactivates and refreshes the new top; on an
    /// empty stack it does nothing.
    /// </summary>
    public void PopWindow()
    {
        if (m_windows.Count < 1)
            return;

        KWindow w = m_windows[m_windows.Count - 1];
        // Release is called while the window is still intact, before it leaves the list and its
        // object is destroyed.
        w.Release();
        m_windows.Remove(w);
        NGUITools.Destroy(w.gameObject);

        // Stops here when the last window was removed, since there is no top left to reactivate.
        if (m_windows.Count < 1)
            return;

        w = m_windows[m_windows.Count - 1];
        w.SetBlockNotify(false);
        w.UpdateWindow();
    }

    /// <summary>
    /// Removes the first stacked entry equal to popWin from any position, not only the top; if
    /// popWin is not on the stack, nothing is removed, but the current top is still unblocked and
    /// refreshed.
    /// </summary>
    public void PopWindow(KWindow popWin)
    {
        KWindow w;
        for (int i = 0; i < m_windows.Count; ++i)
        {
            w = m_windows[i];
            if (w == popWin)
            {
                w.Release();
                m_windows.Remove(w);
                NGUITools.Destroy(w.gameObject);
                // Leaving the loop right after Remove matters, because the list has shifted and
                // further indices would skip an entry.
                break;
            }
        }

        if (m_windows.Count < 1)
            return;

        // The top is reactivated even when the removed window sat lower in the stack, so the top
        // may get SetBlockNotify(false) and UpdateWindow while it is already live.
        w = m_windows[m_windows.Count - 1];
        w.SetBlockNotify(false);
        w.UpdateWindow();
    }

    /// <summary>
    /// Closes the lowest stacked window whose runtime type equals type exactly; subclasses do not
    /// match, and message boxes, pushed as plain KWindow, match only typeof(KWindow).
    /// </summary>
    public void PopWindow(System.Type type)
    {
        KWindow w;
        for (int i = 0; i < m_windows.Count; ++i)
        {
            w = m_windows[i];
            if (w.GetType() == type)
            {
                w.Release();
                m_windows.Remove(w);
                NGUITools.Destroy(w.gameObject);
                break;
            }
        }

        if (m_windows.Count < 1)
            return;

        w = m_windows[m_windows.Count - 1];
        w.SetBlockNotify(false);
        w.UpdateWindow();
    }

    private GameObject m_goIndicator = null;

    /// <summary>
    /// Creates the indicator lazily on first use. Only a real change of state does anything:
    /// showing it blocks every stacked window and hiding it unblocks the top, both through
    /// SetBlockNotify, so the windows are left untouched while UI input is blocked.
    /// </summary>
    public void SetActiveIndicator(bool active)
    {
        if (null == m_goIndicator)
        {
            m_goIndicator = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root indicator");
            KUtil.AttachNodeIdentity(m_goRoot, m_goIndicator);
        }

        if (m_goIndicator.activeSelf != active)
        {
            m_goIndicator.SetActive(active);
            KMonoSingletonGeneratable<KGUI>.Instance.SetBlockNotify(active);
        }
    }

    /// <summary>
    /// Created once and cached, and pushed with blockNotify false, so the chat stays outside the
    /// stack, stays live while other windows open over it, and is not closed by Escape. A destroyed
    /// cached window compares equal to null under Unity's ==, which leads to a fresh clone.
    /// </summary>
    public GameObject CreateUIChatting()
    {
        if (null == m_chattingWindow)
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root chatting");
            KUtil.AttachNodeIdentity(m_goRoot, go);

            m_chattingWindow = PushWindow<KChattingWindow>(go, false);
        }

        return m_chattingWindow.gameObject;
    }

    /// <summary>
    /// Uses the same caching and unstacked push as CreateUIChatting.
    /// </summary>
    public GameObject CreateUIQuest()
    {
        if (null == m_questWindow)
        {
            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root quest");
            KUtil.AttachNodeIdentity(m_goRoot, go);
            m_questWindow = PushWindow<KQuestWindow>(go, false);
        }

        return m_questWindow.gameObject;
    }

    /// <summary>
    /// The remaining CreateUI methods share one pattern: clone the prefab at the given resource
    /// path, attach it with an identity transform under the main root and push it as a stacked
    /// window, so each call makes a new instance even if one is already open. Some of them also
    /// store the window in a typed field, overwriting any earlier reference.
    /// </summary>
    public GameObject CreateUIStory()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root story");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KStoryWindow>(go);
        return go;
    }
    /// <summary>
    /// Uses the same nickname prefab as CreateUINickname but attaches a KPidWindow instead.
    /// </summary>
    public GameObject CreateUIpid()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root nickname");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KPidWindow>(go);
        return go;
    }
    public GameObject CreateUICredit()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root credit");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KCreditWindow>(go);
        return go;
    }

    public GameObject CreateUICoupon()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root coupon");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KCouponWindow>(go);
        return go;
    }

    public GameObject CreateUINickname()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root nickname");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KNicknameWindow>(go);
        return go;
    }

    public GameObject CreateUILobby()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root lobby");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_lobbyWindow = PushWindow<KLobbyWindow>(go);
        return go;
    }

    public GameObject CreateUIDungeon()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root dungeon");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KDungeonWindow>(go);
        return go;
    }

    public GameObject CreateUICharacter()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root character");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_characterWindow = PushWindow<KCharacterWindow>(go);
        return go;
    }

    public GameObject CreateUIStat()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root stat");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_statWindow = PushWindow<KStatWindow>(go);
        return go;
    }

    public GameObject CreateUIForge()
    {
        // The forge window is built from the enchant prefab.
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root enchant");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_forgeWindow = PushWindow<KForgeWindow>(go);
        return go;
    }

    public GameObject CreateUISoldier()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root soldier");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KSoldierWindow>(go);
        return null;
    }

    public GameObject CreateUIEvent()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root event");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_eventWindow = PushWindow<KEventWindow>(go);

        return go;
    }

    public GameObject CreateUIPackageReward()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root package reward");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_packageRewardWindow = PushWindow<KPackageRewardWindow>(go);
        return go;
    }

    public GameObject CreateUIPackage()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root package");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_packageWindow = PushWindow<KPackageWindow>(go);
        return go;
    }

    public GameObject CreateUIShop()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root shop");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KShopWindow>(go);
        return go;
    }

    public GameObject CreateUIRank()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root rank");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_rankWindow = PushWindow<KRankWindow>(go);
        return go;
    }

    public GameObject CreateUIInventory()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root inventory");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_inventoryWindow = PushWindow<KInventoryWindow>(go);
        return go;
    }

    public GameObject CreateUITower()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root tower");
        KUtil.AttachNodeIdentity(m_goRoot, go);

        m_towerWindow = PushWindow<KTowerWindow>(go);

        return go;
    }

    public GameObject CreateUIGamble()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root gamble");
        KUtil.AttachNodeIdentity(m_goRoot, go);

        m_gambleWindow = PushWindow<KGambleWindow>(go);

        return go;
    }

    public GameObject CreateUIMastery()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root mastery");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_masteryWindow = PushWindow<KMasteryWindow>(go);
        return go;
    }

    public GameObject CreateUIHelp()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root help");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_helpWindow = PushWindow<KHelpWindow>(go);
        return go;
    }

    public GameObject CreateUIAchieve()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root achieve");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_achieveWindow = PushWindow<KAchieveWindow>(go);
        return go;
    }

    public GameObject CreateUIGames()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root games");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KOtherGameWindow>(go);
        return go;
    }

    public GameObject CreateUISetting()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root setting");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KSettingWindow>(go);
        return go;
    }

    public GameObject CreateUIMail()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root mail");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_mailWindow = PushWindow<KMailWindow>(go);
        return go;
    }

    public GameObject CreateUIWarehouse()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root warehouse");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        PushWindow<KWarehouseWindow>(go);
        return go;
    }

    public GameObject CreateUIItem()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root item");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_itemWindow = PushWindow<KItemWindow>(go);
        return go;
    }

    public GameObject CreateUIBag()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root bag");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_bagWindow = PushWindow<KBagWindow>(go);
        return go;
    }

    public GameObject CreateUILoading()
    {
        GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("gui/root loading");
        KUtil.AttachNodeIdentity(m_goRoot, go);
        m_loadingWindow = PushWindow<KLoadingWindow>(go);
        return go;
    }


    /// <summary>
    /// Destroys the objects built by CoTitle and CoInput; the fields are not cleared afterwards.
    /// </summary>
    public void RemoveTitle()
    {
        NGUITools.Destroy(m_goTitle);
    }

    public void RemoveInput()
    {
        NGUITools.Destroy(m_goInput);
    }

    /// <summary>
    /// Both fades are stopped by name first so that a fade in and a fade out never run together;
    /// stopping by string affects only coroutines started by string, which is why both starts use
    /// the string form.
    /// </summary>
    public void SetScreenCurtain(bool on)
    {
        StopCoroutine("CoOnScreenCurtain");
        StopCoroutine("CoOffScreenCurtain");

        if (on)
            StartCoroutine("CoOnScreenCurtain");
        else
            StartCoroutine("CoOffScreenCurtain");
    }

    /// <summary>
    /// Raises alpha by the elapsed frame time, so a full fade from 0 to 1 takes about one second,
    /// for example about 50 frames at 0.02 s per frame. The loop ends once alpha reaches 1, so when
    /// it already starts at 1 it returns at once.
    /// </summary>
    public IEnumerator CoOnScreenCurtain()
    {
        while (m_texCurtain.alpha < 1f)
        {
            m_texCurtain.alpha += KTime.deltaTime;
            yield return null;
        }
    }
    /// <summary>
    /// Mirror of the fade in, lowering alpha to 0 over about a second.
    /// </summary>
    public IEnumerator CoOffScreenCurtain()
    {
        while (m_texCurtain.alpha > 0f)
        {
            m_texCurtain.alpha -= KTime.deltaTime;
            yield return null;
        }
    }

    #region MessageBoxEx
    /// <summary>
    /// Builds the same box as ShowMessageBox but shows the image sprite and a count label that uses
    /// the Korean counter word. It sets no DoClose, so Escape closes it without running DoCancel,
    /// and neither callback has a default.
    /// </summary>
    public GameObject ShowMessageBoxEx(eMASSEGE_TYPE type, string caption, string message, string imageName ,int count ,UIEventListener.VoidDelegate DoOK, UIEventListener.VoidDelegate DoCancel)
    {
        GameObject goMessageBox =  KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/root massege");
        // DestroyMessageBox searches upward for the name MSG to find the box from a clicked
        // button, so the name must stay.
        goMessageBox.name = "MSG";
        KUtil.SetLayer(goMessageBox, LayerMask.NameToLayer("UI"), true);

        UILabel lbCaption = KUtil.FindComponentByName<UILabel>(goMessageBox, "caption");
        lbCaption.text = caption;

        UILabel lbMsg = KUtil.FindComponentByName<UILabel>(goMessageBox, "msg");
        lbMsg.text = message;

        UIButton btn0 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_0");
        UIButton btn1 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_1");
        UIButton btn2 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_2");
        // OK shows only btn_0, wired to DoOK; OK_CANCEL hides btn_0 and wires btn_1 to DoOK and
        // btn_2 to DoCancel. Any other enum value leaves the three buttons as the prefab has them,
        // with no handlers.
        switch (type)
        {
            case eMASSEGE_TYPE.OK:
                btn0.gameObject.SetActive(true);
                btn1.gameObject.SetActive(false);
                btn2.gameObject.SetActive(false);

                UIEventListener ui0 = UIEventListener.Get(btn0.gameObject);
                // DoOK is added before DestroyMessageBox, so the caller's handler runs while the
                // box still exists; a null DoOK adds nothing, and the click only closes the box.
                ui0.onClick += DoOK;
                ui0.onClick += DestroyMessageBox;
                break;
            case eMASSEGE_TYPE.OK_CANCEL:
                btn0.gameObject.SetActive(false);
                btn1.gameObject.SetActive(true);
                btn2.gameObject.SetActive(true);

                UIEventListener ui1 = UIEventListener.Get(btn1.gameObject);
                ui1.onClick += DoOK;
                ui1.onClick += DestroyMessageBox;

                UIEventListener ui2 = UIEventListener.Get(btn2.gameObject);
                ui2.onClick += DoCancel;
                ui2.onClick += DestroyMessageBox;
                break;
        }

        UISprite spImage = KUtil.FindComponentByName<UISprite>(goMessageBox, "msg_image");
        spImage.spriteName =  imageName;

        UILabel lbCount = KUtil.FindComponentByName<UILabel>(goMessageBox, "msg_count");
        lbCount.text = KString.Format("{0} 개",count);

        spImage.gameObject.SetActive(true);
        lbCount.gameObject.SetActive(true);


        UIPanel uipanel = goMessageBox.GetComponent<UIPanel>();
        uipanel.useSortingOrder = true;
        // The counter is post-incremented: the first box gets 1000 and the next 1001, even after
        // earlier boxes have closed.
        uipanel.sortingOrder = DEPTH_UI_EX + m_messageBoxDepth++;

        KUtil.AttachNodeIdentity(m_goRoot, goMessageBox);
        // Pushed as a stacked plain KWindow, so it blocks the windows below it and is the one
        // Escape closes.
        PushWindow<KWindow>(goMessageBox);

        return goMessageBox;
    }
    #endregion

    /// <summary>
    /// Builds the standard confirmation box. changeMsgColor true forces white message text, and the
    /// image and count children are hidden. When DoCancel is given, it also becomes the window's
    /// DoClose, so Escape behaves like Cancel.
    /// </summary>
    public GameObject ShowMessageBox(eMASSEGE_TYPE type, string caption, string message, UIEventListener.VoidDelegate DoOK = null, UIEventListener.VoidDelegate DoCancel = null ,bool changeMsgColor = false)
    {
        GameObject goMessageBox = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/root massege");
        goMessageBox.name = "MSG";
        KUtil.SetLayer(goMessageBox, LayerMask.NameToLayer("UI"), true);

        UILabel lbCaption = KUtil.FindComponentByName<UILabel>(goMessageBox, "caption");
        lbCaption.text = caption;

        UILabel lbMsg = KUtil.FindComponentByName<UILabel>(goMessageBox, "msg");
        if (changeMsgColor)
        {
            lbMsg.color = Color.white;
        }
        lbMsg.text = message;

        UIButton btn0 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_0");
        UIButton btn1 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_1");
        UIButton btn2 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_2");
        switch (type)
        {
            case eMASSEGE_TYPE.OK:
                btn0.gameObject.SetActive(true);
                btn1.gameObject.SetActive(false);
                btn2.gameObject.SetActive(false);

                UIEventListener ui0 = UIEventListener.Get(btn0.gameObject);
                ui0.onClick += DoOK;
                ui0.onClick += DestroyMessageBox;
                break;
            case eMASSEGE_TYPE.OK_CANCEL:
                btn0.gameObject.SetActive(false);
                btn1.gameObject.SetActive(true);
                btn2.gameObject.SetActive(true);

                UIEventListener ui1 = UIEventListener.Get(btn1.gameObject);
                ui1.onClick += DoOK;
                ui1.onClick += DestroyMessageBox;

                UIEventListener ui2 = UIEventListener.Get(btn2.gameObject);
                ui2.onClick += DoCancel;
                ui2.onClick += DestroyMessageBox;
                break;
        }

        // The image and count are hidden here, whereas ShowMessageBoxEx shows them.
        GameObject goSpImage = KUtil.FindGameObjectByName(goMessageBox, "msg_image");
        GameObject goLbCount = KUtil.FindGameObjectByName(goMessageBox, "msg_count");

        goSpImage.SetActive(false);
        goLbCount.SetActive(false);

        UIPanel uipanel = goMessageBox.GetComponent<UIPanel>();
        uipanel.useSortingOrder = true;
        uipanel.sortingOrder = DEPTH_UI_EX + m_messageBoxDepth++;

        KUtil.AttachNodeIdentity(m_goRoot, goMessageBox);

        KWindow window = PushWindow<KWindow>(goMessageBox);
        if (DoCancel != null)
            window.DoClose = DoCancel;

        return goMessageBox;
    }

	#region Custom
	//CustomMsgBox
    public GameObject ShowCustomMessageBox(eMASSEGE_TYPE type, string caption, string message, string btnName1, string btnName2, UIEventListener.VoidDelegate DoOK, UIEventListener.VoidDelegate DoCancel)
    {
        // Builds a custom box from the ex prefab: btn_1 and btn_2 get caller-supplied labels, and
        // in OK_CANCEL mode btn_1 runs DoOK and btn_2 runs DoCancel, while an extra btn_x closes
        // the box without running either callback. DoClose is not set, so Escape also closes it
        // without DoCancel.
        GameObject goMessageBox = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/root massege ex");
        goMessageBox.name = "MSG";
        KUtil.SetLayer(goMessageBox, LayerMask.NameToLayer("UI"), true);

        UILabel lbCaption = KUtil.FindComponentByName<UILabel>(goMessageBox, "caption");
        lbCaption.text = caption;

        UILabel lbMsg = KUtil.FindComponentByName<UILabel>(goMessageBox, "msg");
        lbMsg.text = message;

        UIButton btn0 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_0");
        UIButton btn1 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_1");
        UIButton btn2 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_2");
        UIButton btn3 = KUtil.FindComponentByName<UIButton>(goMessageBox, "btn_x");
        UILabel negText = KUtil.FindComponentByName<UILabel>(btn1.gameObject, "lab");
        UILabel posText = KUtil.FindComponentByName<UILabel>(btn2.gameObject, "lab");
        // Labels are set on both choice buttons even in OK mode, where those buttons are then
        // hidden.
        negText.text = btnName1;
        posText.text = btnName2;
        switch (type)
        {
            case eMASSEGE_TYPE.OK:
                btn0.gameObject.SetActive(true);
                btn1.gameObject.SetActive(false);
                btn2.gameObject.SetActive(false);

                UIEventListener ui0 = UIEventListener.Get(btn0.gameObject);
                ui0.onClick += DoOK;
                ui0.onClick += DestroyMessageBox;
                break;
            case eMASSEGE_TYPE.OK_CANCEL:
                btn0.gameObject.SetActive(false);
                btn1.gameObject.SetActive(true);
                btn2.gameObject.SetActive(true);

                UIEventListener ui1 = UIEventListener.Get(btn1.gameObject);
                ui1.onClick += DoOK;
                ui1.onClick += DestroyMessageBox;

                UIEventListener ui2 = UIEventListener.Get(btn2.gameObject);
                ui2.onClick += DoCancel;
                ui2.onClick += DestroyMessageBox;
                break;
        }

        UIEventListener ui3 = UIEventListener.Get(btn3.gameObject);
        ui3.onClick += DestroyMessageBox; 
        GameObject goSpImage = KUtil.FindGameObjectByName(goMessageBox, "msg_image");
        GameObject goLbCount = KUtil.FindGameObjectByName(goMessageBox, "msg_count");

        goSpImage.SetActive(false);
        goLbCount.SetActive(false);

        UIPanel uipanel = goMessageBox.GetComponent<UIPanel>();
        uipanel.useSortingOrder = true;
        uipanel.sortingOrder = DEPTH_UI_EX + m_messageBoxDepth++;

        KUtil.AttachNodeIdentity(m_goRoot, goMessageBox);
        PushWindow<KWindow>(goMessageBox);

        return goMessageBox;
    }
#endregion
    //simple message - 연속으로 쌓아서 차례로 보여준다.

    private void TickSimpleMessage()
    {
        // Waits while a notice is on screen; the notice object stays active through its whole fade
        // sequence, so the next notice starts only after CoSimpleMessageBox deactivates it.
        if (null != m_goSimpleMsg && m_goSimpleMsg.activeSelf)
            return;

        if (1 > m_simpleMessages.Count)
            return;

        // Takes the oldest notice, and Remove then drops it from index 0 by reference, which gives
        // first-in, first-out order.
        KSimpleMessage sm = m_simpleMessages[0];
        ShowSimpleMessage(sm.m_caption, sm.m_message);
        m_simpleMessages.Remove(sm);
    }

    /// <summary>
    /// Drops the notice if another with the same message text is still waiting, whatever its
    /// caption; a message matching the one currently on screen is still queued, because shown
    /// notices have already left the list.
    /// </summary>
    public void AddSimpleMessage(string caption, string message)
    {
        for (int i = 0; i < m_simpleMessages.Count; ++i)
        {
            if (m_simpleMessages[i].m_message == message)
                return;
        }

        KSimpleMessage sm = new KSimpleMessage();
        sm.m_caption = caption;
        sm.m_message = message;

        m_simpleMessages.Add(sm);
    }

    private void ShowSimpleMessage(string caption, string message)
    {
        // Reuses the existing SIMPLE_MSG child under the root when there is one and otherwise
        // clones and names it, so repeated calls share one object.
        m_goSimpleMsg = KUtil.FindGameObjectByName(m_goRoot, "SIMPLE_MSG");
        if (null == m_goSimpleMsg)
        {
            m_goSimpleMsg = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/root massege simple");
            m_goSimpleMsg.name = "SIMPLE_MSG";
            KUtil.SetLayer(m_goSimpleMsg, LayerMask.NameToLayer("UI"), true);

            UIPanel uipanel = m_goSimpleMsg.GetComponent<UIPanel>();
            uipanel.sortingOrder = DEPTH_SIMPLE_MB_EX;

            KUtil.AttachNodeIdentity(m_goRoot, m_goSimpleMsg);
        }

        UILabel lbCaption = KUtil.FindComponentByName<UILabel>(m_goSimpleMsg, "caption");
        lbCaption.text = caption;

        UILabel lbMsg = KUtil.FindComponentByName<UILabel>(m_goSimpleMsg, "msg");
        lbMsg.text = message;

        m_goSimpleMsg.SetActive(true);

        // Started by string and not stopped first, because this point is only reached after the
        // previous run has deactivated the object.
        StartCoroutine("CoSimpleMessageBox");
    }

    /// <summary>
    /// Fades the frame in over one second, holds for two, fades out over one, waits one more and
    /// then deactivates, so each notice takes about five seconds before TickSimpleMessage can show
    /// the next. The fades count frame time from KTime, while the holds use WaitForSeconds.
    /// </summary>
    private IEnumerator CoSimpleMessageBox()
    {
        UISprite frame = KUtil.FindComponentByName<UISprite>(m_goSimpleMsg, "frame");
        // Starting at zero makes each notice fade in from invisible, whatever alpha the frame had
        // before.
        frame.alpha = 0f;

        float accumTime = 0f;
        float t = 0f;
        while(t < 1f)
        {
            accumTime += KTime.deltaTime;
            // Dividing by 1 makes t the elapsed fraction of a one-second fade; Mathf.Lerp clamps
            // t, so an overshoot such as 1.01 on the last frame still sets exactly 1.
            t = accumTime / 1f;

            frame.alpha = Mathf.Lerp(0f, 1f, t);

            yield return null;
        }

        yield return new WaitForSeconds(2f);

        accumTime = 0f;
        t = 0f;
        while(t < 1f)
        {
            accumTime += KTime.deltaTime;
            t = accumTime / 1f;

            frame.alpha = Mathf.Lerp(1f, 0f, t);

            yield return null;
        }

        yield return new WaitForSeconds(1f);

        m_goSimpleMsg.SetActive(false);
    }

    /// <summary>
    /// Click handler shared by every message-box button: UIEventListener passes the clicked button,
    /// so this climbs from it to the MSG ancestor, then pops that box's KWindow from wherever it
    /// sits in the stack and reactivates the top.
    /// </summary>
    private void DestroyMessageBox(GameObject go)
    {
        GameObject popObj = KUtil.FindParentGameObjectByName(go, "MSG");

        KWindow window = popObj.GetComponent<KWindow>();
        PopWindow(window);
    }
}
