/*
 * Runs the title sequence as a state machine. OnEnter finds and hides the title UI pieces and
 * queues the CI state. Each Tick applies any pending state change before it calls the current
 * update delegate. The CI coroutine shows each logo screen between curtain transitions;
 * AUTHBYGUEST then checks the account permission and connects to Google Play. A loaded OAuth token
 * moves the scene to LOAD_DATA, loaded data moves it to WAITING, and a login tap in WAITING moves
 * it to LOGIN, which contacts the front server.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;


public class KTitleScene : KScene
{
	UILabel m_devMessage;
	GameObject m_goGoogle;
	GameObject m_goCI;
	GameObject m_goStudio;
	GameObject m_goTitle;
	GameObject m_goTouch;
	Spine.Unity.SkeletonAnimation m_spine;
	eTITLE_STATE m_currentState;
	/// <summary>
	/// The pending state; ChangeUpdate copies it into m_currentState on the next Tick.
	/// </summary>
	eTITLE_STATE m_nextState = eTITLE_STATE.NONE;

	/// <summary>
	/// These start as DoNothing, so Tick and the first ChangeUpdate can call them before any state
	/// has been entered.
	/// </summary>
	public Action DoFsmEnter = DoNothing;
	public Action DoFsmUpdate = DoNothing;
	public Action DoFsmExit = DoNothing;

	public override IEnumerator OnEnter()
	{
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoTitle() );
		KMonoSingletonGeneratable<KGUI>.Instance.Title.SetActive( true );

		m_goGoogle = KUtil.FindGameObjectByName( KMonoSingletonGeneratable<KGUI>.Instance.Title,"GOOGLE" );
		m_goCI = KUtil.FindGameObjectByName( KMonoSingletonGeneratable<KGUI>.Instance.Title, "CI" );
		m_goStudio = KUtil.FindGameObjectByName( KMonoSingletonGeneratable<KGUI>.Instance.Title, "STUDIO" );
		m_goTitle = KUtil.FindGameObjectByName( KMonoSingletonGeneratable<KGUI>.Instance.Title, "TITLE" );

		GameObject goBtnLogin = KUtil.FindGameObjectByName( m_goTitle, "btn_login" );
		UIEventListener.Get( goBtnLogin ).onClick = OnClickLogin;

		m_spine = KUtil.FindComponentByName<Spine.Unity.SkeletonAnimation>( m_goTitle, "title_spine" );
		m_goTouch = KUtil.FindGameObjectByName( m_goTitle, "touch" );

		m_goGoogle.SetActive( false );
		m_goCI.SetActive( false );
		m_goStudio.SetActive( false );
		m_goTitle.SetActive( false );
		m_goTouch.SetActive( false );

		// The DEV label starts hidden; AddMessage writes to its text.
		m_devMessage = KUtil.FindComponentByName<UILabel>( KMonoSingletonGeneratable<KGUI>.Instance.Title, "DEV" );
		m_devMessage.gameObject.SetActive( false );

		KVersion version = KUtil.FindComponentByName<KVersion>( KMonoSingletonGeneratable<KGUI>.Instance.Title, "version" );
		version.UpdateVersion();

		// This only queues CI; CI_ENTER runs in the next Tick's ChangeUpdate.
		SetNextSate( eTITLE_STATE.CI );
	}

	public override void Tick()
	{		
		// The change is applied first, so a newly entered state runs its enter delegate before its
		// first update in the same Tick.
		ChangeUpdate();
		DoFsmUpdate();
	}

	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM( 2f );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveTitle();

		m_goGoogle = null;
		m_goCI = null;
		m_goStudio = null;
		m_goTouch = null;
		m_goTitle = null;
	}

	/// <summary>
	/// A request equal to the current state is ignored, and a later call in the same frame
	/// overwrites an earlier pending one.
	/// </summary>
	public void SetNextSate( eTITLE_STATE state )
	{
		if( m_currentState == state )
		{
			return;
		}
		m_nextState = state;
	}

	static void DoNothing()
	{
	}

	void ChangeUpdate()
	{
		if( m_nextState == m_currentState )
		{
			return;
		}
		m_currentState = m_nextState;

		// The previous state's exit delegate runs before the three delegates are rebuilt for the
		// new state; the new enter delegate runs last.
		DoFsmExit();

		// Ktl.ConfigureDelegate receives the suffix, this scene, DoNothing and the new state for
		// each of the three delegates.
		DoFsmEnter = Ktl.ConfigureDelegate<Action, KTitleScene, eTITLE_STATE>( "ENTER", this, DoNothing, m_currentState );
		DoFsmUpdate = Ktl.ConfigureDelegate<Action, KTitleScene, eTITLE_STATE>( "UPDATE", this, DoNothing, m_currentState );
		DoFsmExit = Ktl.ConfigureDelegate<Action, KTitleScene, eTITLE_STATE>( "EXIT", this, DoNothing, m_currentState );

		DoFsmEnter();
	}

	public void AddMessage( string msg )
	{
		m_devMessage.text = msg;
	}

	void OnSpineSound( Spine.TrackEntry trackEntry, Spine.Event e )
	{
		// Only the Spine event named "thunder" plays a sound; other events are ignored.
		switch( e.Data.Name )
		{
		case "thunder":
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_disaster_thunder" );
			break;
		}
	}

	void OnClickLogin( GameObject go )
	{
		// Taps are ignored outside WAITING, that is while the logos, auth or data loading are
		// still in progress.
		if( m_currentState != eTITLE_STATE.WAITING )
		{
			return;
		}
		SetNextSate( eTITLE_STATE.LOGIN );
	}

	#region __ CI __
	protected virtual void CI_ENTER()
	{
		StartCoroutine( CoCI() );
	}

	protected virtual void CI_UPDATE()
	{
	}

	protected virtual void CI_EXIT()
	{
	}

	IEnumerator CoCI()
	{
		// Waits three frames before the first screen is shown.
		for( int i = 0; i < 3f; i++ )
		{
			yield return null;
		}

		#region __ GOOGLE __
		// Each logo screen follows the same pattern: activate, curtain off, hold one second,
		// curtain on, deactivate.
		m_goGoogle.SetActive( true );

		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );
		yield return new WaitForSeconds( 1f );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		m_goGoogle.SetActive( false );
		#endregion

		m_goCI.SetActive( true );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );
		yield return new WaitForSeconds( 1f );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		m_goCI.SetActive( false );

		m_goStudio.SetActive( true );
		// The camera background is black from the studio screen onward.
		KMonoSingletonGeneratable<KCameraManager>.Instance.GCam.backgroundColor = Color.black;
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );
		yield return new WaitForSeconds( 1f );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		m_goStudio.SetActive( false );

		m_goTitle.SetActive( true );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );

		// The title stays visible, and auth starts once its curtain has lifted.
		SetNextSate( eTITLE_STATE.AUTHBYGUEST );
	}
	#endregion

	#region __ AUTHBYGUEST __

	protected virtual void AUTHBYGUEST_ENTER()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "AUTHBYGUEST" );
		GoogleLogin();
	}

	protected virtual void AUTHBYGUEST_UPDATE()
	{
	}

	protected virtual void AUTHBYGUEST_EXIT()
	{

	}


	private void OnRequestPermission() {
		bool alreadyGetPermission 
			= PermissionsManager.IsPermissionGranted( AN_Permission.GET_ACCOUNTS );
		if( !alreadyGetPermission ) {
			// The handler is subscribed before the request so the result is received; the handler
			// removes itself, so each request holds one subscription.
			PermissionsManager.ActionPermissionsRequestCompleted += OnHandleActionPermissionsGetAccount; 
			Singleton< PermissionsManager >.Instance.RequestPermissions( AN_Permission.GET_ACCOUNTS );
		}
	}

	private void OpenRequest()
	{
		// Started by method name; the coroutine waits four frames before it requests the
		// permission.
		StartCoroutine( "CoOpenPermission" );
	}

	private IEnumerator CoOpenPermission()
	{
		yield return null;
		yield return null;
		yield return null;
		yield return null;
		OnRequestPermission();
	}

	private void OnHandleActionPermissionsGetAccount(AN_GrantPermissionsResult res) {
		PermissionsManager.ActionPermissionsRequestCompleted -= OnHandleActionPermissionsGetAccount;
		// If granted, connects; otherwise shows a message and quits the app when it is dismissed.
		if(res.RequestedPermissionsState[AN_Permission.GET_ACCOUNTS] == AN_PermissionState.GRANTED) {
			GoogleConnect();
		}
		else
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "권한 획득에 실패하여 게임을 종료합니다.", ( go ) => {
				KMonoSingleton<KApp>.Instance.Quit();
			});
		}
	}

	private void GoogleLogin()
	{
		bool alreadyGetPermission
			= PermissionsManager.IsPermissionGranted( AN_Permission.GET_ACCOUNTS );

		// Without the permission, a message box comes first and the request follows once it is
		// confirmed; with it, the scene connects directly.
		if( !alreadyGetPermission )
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "로그인시 다음과 같은 권한이 필요합니다.", ( go ) => {
				OpenRequest();
			});
		}
		else
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "GoogleLogin" );
			GoogleConnect();
		}
	}

	void OnActionAvailableDeviceAccountsLoaded( List< string > accounts )
	{
		string str = "Device contains following google accounts:\n";
		var emails = Singleton< GooglePlayManager >.Instance.deviceGoogleAccountList;
		foreach( var account in emails )
		{
			str += account + "\n";
		}
		// Connects once the device account list has loaded.
		Connect();
	}

	void GoogleConnect()
	{
		// The subscription lasts for one result, because OnActionConnectionResultReceived removes
		// it; each connect attempt subscribes again.
		GooglePlayConnection.ActionConnectionResultReceived += OnActionConnectionResultReceived;
		Singleton< GooglePlayConnection >.Instance.Connect();
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "Google Connect" );
	}

	void Connect()
	{
		GooglePlayConnection.ActionConnectionResultReceived += OnActionConnectionResultReceived;
		Singleton< GooglePlayConnection >.Instance.Connect ();
	}

	void OnActionConnectionResultReceived(GooglePlayConnectionResult result) {
		GooglePlayConnection.ActionConnectionResultReceived -= OnActionConnectionResultReceived;
		if( result.IsSuccess ) {
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "Success!! ActionConnectionResultReceived" );
			// On success, loading the OAuth token comes next; its handler moves the scene to
			// LOAD_DATA.
			GooglePlayManager.ActionOAuthTokenLoaded += OnActionOAuthTokenLoaded;
			Singleton< GooglePlayManager >.Instance.LoadToken();                   
		}
		else
		{
			KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "Faile!! ActionConnectionResultReceived" );
			switch( result.code )
			{
			// SIGN_IN_REQUIRED only shows a message with no retry. A required service update opens
			// the store page and quits on confirm. Every other code retries GoogleLogin when the
			// box is closed.
			case GP_ConnectionResultCode.SIGN_IN_REQUIRED:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", KString.Format( "구글 로그인이 필요 합니다.\n구글 플레이 앱에서 로그인해주세요." ) );
				break;

			case GP_ConnectionResultCode.SERVICE_VERSION_UPDATE_REQUIRED:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK_CANCEL, "알  림", "구글플레이 버전이 낮습니다.\n최신버전으로 업데이트 해주세요.", ( go ) => {
					Application.OpenURL("market://details?id=com.google.android.play.games");
					KMonoSingleton<KApp>.Instance.Quit();
				});
				break;

			case GP_ConnectionResultCode.DEVELOPER_ERROR:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", KString.Format( "구글 로그인에 실패했습니다.\n{0}", result.code ), ( go ) => {
					GoogleLogin();
				});
				break;

			default:
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", KString.Format( "구글 로그인에 실패했습니다.\n{0}", result.code ), ( go ) => {
					GoogleLogin();
				});
				break;
			}
		}
	}

	void OnActionOAuthTokenLoaded(string token) {
		GooglePlayManager.ActionOAuthTokenLoaded -= OnActionOAuthTokenLoaded;
		// The manager's loaded auth token is stored as the PID on both the user and the config.
		KMonoSingletonGeneratable<KMy>.Instance.User.m_PID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken;
		KMonoSingletonGeneratable<KConfig>.Instance.m_PID = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.loadedAuthToken;
		SetNextSate( eTITLE_STATE.LOAD_DATA );
	}
	#endregion
	#region __ LOAD_DATA __

	protected virtual void LOAD_DATA_ENTER()
	{
		// The title BGM starts only if it is not already playing, so re-entering LOAD_DATA does
		// not restart it.
		if( !KMonoSingletonGeneratable<KSoundManager>.Instance.IsPlayBGM( "ktitle" ) )
		{
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM( "ktitle" );
		}

		StartCoroutine( CoLoadData() );
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "LOAD_DATA" );
	}

	protected virtual void LOAD_DATA_UPDATE()
	{
	}

	protected virtual void LOAD_DATA_EXIT()
	{
	}

	IEnumerator CoLoadData()
	{
		// The scene moves to WAITING only after KDataManager.Load finishes.
		yield return StartCoroutine(KMonoSingletonGeneratable<KDataManager>.Instance.Load());
		SetNextSate( eTITLE_STATE.WAITING );
	}

	#endregion
	#region __ WAITING __

	protected virtual void WAITING_ENTER()
	{
		KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg( "WAITING" );
		// Shows the touch prompt; LOGIN_ENTER hides it again.
		m_goTouch.SetActive( true );
	}

	protected virtual void WAITING_UPDATE()
	{
	}

	protected virtual void WAITING_EXIT()
	{
	}

	#endregion
	#region __ LOGIN __

	protected virtual void LOGIN_ENTER()
	{
		m_goTouch.SetActive( false );
		KMonoSingletonGeneratable<KNetwork>.Instance.ConnectFrontServer();
	}

	protected virtual void LOGIN_UPDATE()
	{
	}

	protected virtual void LOGIN_EXIT()
	{
	}

	#endregion
	#region __ NICKNAME __

	protected virtual void NICKNAME_ENTER()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUINickname();
	}

	protected virtual void NICKNAME_UPDATE()
	{
	}

	protected virtual void NICKNAME_EXIT()
	{
	}
	#endregion
}
