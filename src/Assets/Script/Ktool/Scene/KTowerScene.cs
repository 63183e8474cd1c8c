/*
 * Runs the tower-challenge scene. OnEnter first clears the previous scene's sound, resources and
 * memory. Then, behind a loading window and screen curtain, it builds the tower, game UI, camera
 * and music and sets the tower to READY. Only after that does the m_active flag let Tick advance
 * the tower, actor, judge and attack managers, in that order, each frame. OnExit resets the
 * champion before the managers that hold it are cleared, then removes the UI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class KTowerScene : KScene
{
	public override IEnumerator OnEnter()
	{
		// Switches to the "EMPTY" scene and clears the sound and resource managers, so the
		// unused-asset sweep and GC that follow run without those references.
		SceneManager.LoadScene( "EMPTY" );
		KMonoSingletonGeneratable<KSoundManager>.Instance.Clear();
		KMonoSingletonGeneratable<KResourceManager>.Instance.Clear();
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;

		// The loading window is created before the curtain lifts, so it is what the player sees
		// while the tower content is built.
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUILoading();
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );
		yield return StartCoroutine( KMonoSingletonGeneratable<KTowerManager>.Instance.CoCreateEverything() );
		yield return StartCoroutine( InitUI() );
		KMonoSingletonGeneratable<KCameraManager>.Instance.InitGame();
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM( "kblack_and_white_1" );
		KMonoSingletonGeneratable<KCameraManager>.Instance.SetCameraState( eCAMERA_STATE.GAME );
		
		// Forces the bar to 100 and polls each frame until the window reports completion, so the
		// curtain closes only after the bar has finished.
		KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.SetLoadingPercent( 100f );
		while( !KMonoSingletonGeneratable<KGUI>.Instance.LoadingWindow.IsComplete() )
		{
			yield return null;
		}

		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow( typeof( KLoadingWindow ) );
		// A second unload and GC runs after the loading window is popped, while the curtain still
		// hides the screen.
		yield return null;
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return null;
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOffScreenCurtain() );

		KMonoSingletonGeneratable<KTowerManager>.Instance.ChangeUpdateImmediate( eTOWER_STATE.READY );
		// Set last, so Tick does nothing until every step above has finished.
		m_active = true;
	}

	public override void Tick()
	{
		if( !m_active )
		{
			return;
		}

		KMonoSingletonGeneratable<KTowerManager>.Instance.Tick();
		KMonoSingletonGeneratable<KActorManager>.Instance.Tick();
		KMonoSingletonGeneratable<KJudgeManager>.Instance.Tick();
		KMonoSingletonGeneratable<KAttackManager>.Instance.Tick();
	}

	public override IEnumerator OnExit()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM( 2f );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoOnScreenCurtain() );

		// This has to run before KActorManager.Clear, because the champion is reached through that
		// manager.
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ChangeUpdateImmediate( eUNIT_STATE.READY );
		KMonoSingletonGeneratable<KAttackManager>.Instance.Clear();
		KMonoSingletonGeneratable<KActorManager>.Instance.Clear();
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.Clear();
		KMonoSingletonGeneratable<KMapManager>.Instance.Clear();

		RemoveUI();
		m_active = false;
		yield return null;
	}

	IEnumerator InitUI()
	{
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoGame() );
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetChallengeTower( true );
		// The stored floor is shown plus one, so an m_challengeTowerFloor of 0 displays floor 1.
		KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetFloor( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor + 1 );
		yield return StartCoroutine( KMonoSingletonGeneratable<KGUI>.Instance.CoInput() );
		// UI input is left blocked when InitUI returns.
		KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput( true );
	}

	void RemoveUI()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow( typeof( KGameWindow ) );
		KMonoSingletonGeneratable<KGUI>.Instance.RemoveInput();
	}
}
