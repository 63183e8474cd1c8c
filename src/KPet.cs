/*
 * Drives a companion unit that stays near a master KUnit and fetches dropped items while the
 * champion can pick them up. It reuses the KUnit state machine: each STATE_UPDATE only requests a
 * state through SetNextState, and KUnit applies the switch at the start of the next Tick. STAND,
 * PATROL and FOLLOW each look for a nearby drop item first and go to TRACE, then check the
 * master's distance and go to FOLLOW, so fetching items outranks following. The master must be
 * assigned before InitAbility and before any state that reads its transform runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Companion unit whose behaviour splits on m_autoAction: when it is off the pet only idles in
/// place, and when it is on it fetches, follows and patrols.
/// </summary>
public class KPet : KUnit
{
	#region MEMBER
	/// <summary>
	/// Written only through Master. It is read for the run speed rate, the follow target, the
	/// patrol centre and every distance check, so it must be set before those run.
	/// </summary>
	private KUnit m_master = null;
	/// <summary>
	/// Countdown in seconds to the next idle "stand_s" animation while auto action is off. It
	/// starts at 0, so the first idle plays on the first stand update.
	/// </summary>
	private float m_smontionTime = 0.0f;
	#endregion

	//---------------------------------------------------------------------------------------------------
	public KUnit Master { set { m_master = value; } }

	//---------------------------------------------------------------------------------------------------
	public override bool Init()
    {
        base.Init();

		// Add SimpleSmoothModifier Component
		Pathfinding.SimpleSmoothModifier modifier = gameObject.GetComponent<Pathfinding.SimpleSmoothModifier>();
		// An existing modifier keeps its own settings; the values below apply only to one created
		// here.
		if( null == modifier )
		{
			modifier = gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
			modifier.maxSegmentLength = 1.5f;
			modifier.iterations = 4;
			modifier.strength = 0.5f;
		}

		// Applies STAND within this call instead of waiting for the next Tick, so the stand
		// delegates are already bound when the pet first ticks.
		this.ChangeUpdateImmediate( eUNIT_STATE.STAND );

        return true;
    }

	//---------------------------------------------------------------------------------------------------
	public override void Tick()
	{
		base.Tick();
		
		// Runs after base.Tick, so each pickup attempt sees the state and position produced by
		// this frame's state update.
		UpdatePickup();
	}
	//---------------------------------------------------------------------------------------------------
	public override void InitAbility( int index )
	{
		m_index = index;

		// index must name an existing pet entry, because every stat below is read from the
		// returned data.
		KPetData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData( index );

		m_actionIndex = data.m_actionIndex;

		if( null == m_ability ) m_ability = new KUnitAbility();

		m_ability.m_size = data.m_size;
		m_ability.HP = data.m_HP;
		m_ability.m_attackMinDamage = data.m_minATK;
		m_ability.m_attackMaxDamage = data.m_maxATK;
		m_ability.m_walkSpeed = data.m_walkSpeed;
		m_ability.m_runSpeed = data.m_runSpeed;
		m_ability.m_attackSpeed = data.m_ATKspeed;
		m_ability.m_sightDistance = data.m_sight;
		m_ability.m_attackRange = data.m_ATKrange;
		m_ability.m_skillRange = 0.0f;
		// The pickup radius is fixed at 2.0 and the skill range at 0, whatever the table holds.
		m_ability.m_pickupDistance = 2.0f;
		// Scales from the master, e.g. a master rate of 1.0 gives the pet 1.5, so m_master must
		// already be set.
		m_ability.m_runSpeedRate = m_master.Ablility.m_runSpeedRate * 1.5f;
	}

	//---------------------------------------------------------------------------------------------------
	public override void UpdatePickup()
	{
		// IsDie also counts a queued DIE, so a pet that is about to die stops picking up in the
		// same frame.
		if( this.IsDie() ) return;
		if( false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() ) return;
		
		int count = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetBagSlotRemainCount();
		// Passes the champion's free bag slot count along with this pet's pickup radius.
		KMonoSingletonGeneratable<KActorManager>.Instance.FindPossiblePickupItem( this, this.m_ability.m_pickupDistance , count);
	}
	//---------------------------------------------------------------------------------------------------
	public override void PlayPickupSound()
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_cat_0001" );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void STAND_ENTER()
	{
		// Replaces the base STAND_ENTER entirely: it loads the stand action for this pet's m_index
		// and shows the shadow, instead of stopping the path finder and setting the avatar
		// animation.
		m_actionCtrl.Load( m_index, "stand", 1.0f );
		m_shadow.gameObject.SetActive( true );
	}

	//---------------------------------------------------------------------------------------------------
	protected override void STAND_UPDATE()
	{
		// Auto action is off from SUCCESS_ENTER until GEN_EXIT; in that time the pet stays put and
		// replays an idle every 10 to 15 seconds.
		if( false == m_autoAction )
		{
			m_smontionTime -= KTime.deltaTime;
			if( m_smontionTime < 0.0f )
			{
				m_avatar.SetAnimation( "stand_s" );
				m_smontionTime = Random.Range( 10.0f, 15.0f );
			}
			return;
		}
		
		// The target is refreshed only while pickup is allowed; otherwise whatever m_targetActor
		// already holds is used below.
		if( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() )
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearDropItem( this );

		if( null != m_targetActor )
		{
			SetNextState( eUNIT_STATE.TRACE );
		}
		else if( false == KUtil.IsInsideDistance( m_master.TM.position, this.TM.position, 3.0f) ) // Master와 너무 떨어져있으면
		{
			SetNextState( eUNIT_STATE.FOLLOW );
		}
		else
		{
			// Standing within 3.0 of the master for more than one second starts a patrol. FOLLOW
			// stops at 1.0 but only starts beyond 3.0, and that gap keeps the pet from flipping
			// between the two states.
			m_standTime += KTime.deltaTime;
			if( m_standTime > 1.0f )
			{
				m_standTime = 0.0f;
				SetNextState( eUNIT_STATE.PATROL );
			}
		}
	}
	//---------------------------------------------------------------------------------------------------
	protected override void GEN_ENTER() 
	{
		float time = 1.0f;
		// Tweens the avatar to the unit's own position over one second. iTween then calls
		// RecoveryHpMp on this gameObject by name, and CoGen waits one more second before STAND,
		// so GEN lasts about two seconds.
		iTween.MoveTo( m_avatar.gameObject, iTween.Hash("position", this.TM.position, "time", time, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "RecoveryHpMp", "oncompletetarget", this.gameObject ) );
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_resurrection_0001" );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void GEN_UPDATE() { }
	//---------------------------------------------------------------------------------------------------
	protected override void GEN_EXIT()
	{
		// Leaving GEN switches auto action back on, undoing SUCCESS_ENTER.
		m_autoAction = true;
		Shadow.gameObject.SetActive( true );
	}

	//---------------------------------------------------------------------------------------------------
	public void RecoveryHpMp()
	{
		// Public and parameterless because iTween's oncomplete invokes it by method name on the
		// target object.
		StartCoroutine( "CoGen" );
	}

	//---------------------------------------------------------------------------------------------------
	IEnumerator CoGen()
	{
		yield return new WaitForSeconds( 1.0f );

		SetNextState( eUNIT_STATE.STAND );

		yield return null;
		yield return null;
		yield return null;
		yield return null;
	}

	//---------------------------------------------------------------------------------------------------
	protected override void FOLLOW_ENTER()
	{
		m_actionCtrl.Load( m_index, "run", Ablility.RunActionSpeed );
        m_pathFinder.SetSpeed( this.Ablility.RunSpeed );
        // Targets the master's transform rather than a point, so the path finder keeps chasing a
        // master that moves.
        m_pathFinder.SetMoveTarget( m_master.TM );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void FOLLOW_UPDATE()
	{
		m_pathFinder.Tick();

		if( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() )
		{
            m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearDropItem( this );
            if (null != m_targetActor)
            {
                // Returning here keeps the STAND request below from overwriting TRACE, because
                // SetNextState only stores the last requested state.
                SetNextState(eUNIT_STATE.TRACE);
                return;
            }
        }

		if( KUtil.IsInsideDistance( m_master.TM.position, this.TM.position, 1.0f ) )
            SetNextState(eUNIT_STATE.STAND);
	}

	//---------------------------------------------------------------------------------------------------
	protected override void PATROL_ENTER()
	{
		// 현재 위치와 간격을 랜덤하게 선택
		m_holdPos = m_master.TM.position;

		// Centres the patrol on the master's current position, not on the spawn point the base
		// class uses, and lasts 3 to 5 seconds.
		m_patrolTime = Random.Range( 3.0f, 5.0f );
		float range = 3.0f;
		float rand1 = Random.Range( -range, range );
		float rand2 = Random.Range(  0.0f,  range*m_patrolToggle );
		Vector3 pos = m_holdPos + new Vector3( rand1, 0.0f, rand2 );
		// Flipping the sign alternates the z side of the next patrol: first z in 0 to 3, then 0 to
		// -3, and so on.
		m_patrolToggle *= -1.0f;
		// 목적지 길찾아 걸어가서 일정시간 대기한다

		m_actionCtrl.Load( m_index, "walk", 1.0f );
		m_pathFinder.SetSpeed( this.Ablility.WalkSpeed );
		m_pathFinder.SetMove( pos );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void PATROL_UPDATE()
	{
		m_pathFinder.Tick();
		
		m_patrolTime -= KTime.deltaTime;

		// Check pickup item
		if( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() )
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearDropItem( this );

		if( null != m_targetActor )
		{
			// Uses the same priority as STAND_UPDATE: item first, then distance from the master,
			// then arrival within 0.5 or the timer running out.
			SetNextState( eUNIT_STATE.TRACE );
		}
		else if( false == KUtil.IsInsideDistance( m_master.TM.position, this.TM.position, 3.0f) ) // Master와 너무 떨어져있으면
		{
			this.SetNextState( eUNIT_STATE.FOLLOW );
		}
		else if( m_pathFinder.IsReachedByDistance( 0.5f ) || m_patrolTime <= 0.0f )
		{
			this.SetNextState( eUNIT_STATE.STAND );
		}
	}

	//---------------------------------------------------------------------------------------------------
	protected override void TRACE_ENTER()
	{
		m_actionCtrl.Load( m_index, "run", Ablility.RunActionSpeed );
        m_pathFinder.SetSpeed( this.Ablility.RunSpeed );
		// With no target no move target is set, and TRACE_UPDATE returns to STAND on its next run.
		if( null != m_targetActor )
    		m_pathFinder.SetMoveTarget( m_targetActor.transform );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void TRACE_UPDATE()
	{
		// 이동할 아이템이 없거나 주울 수 없으면 Back to stand
		if( null == m_targetActor || false == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsPossiblePickupItem() )
		{
			// This state has no arrival check of its own; here it leaves only when the target is
			// gone or pickups are blocked.
			m_targetActor = null;
			this.SetNextState( eUNIT_STATE.STAND );
			return;
		}
		
		m_pathFinder.Tick();
	}

	//---------------------------------------------------------------------------------------------------
	protected override void SUCCESS_ENTER()
	{
		// Switches auto action off, so STAND_UPDATE only idles until GEN_EXIT switches it back on.
		m_autoAction = false;
		m_actionCtrl.Load( m_index, "stand", 1.0f );
	}
	//---------------------------------------------------------------------------------------------------
	protected override void SUCCESS_UPDATE(){ }
	//---------------------------------------------------------------------------------------------------
	protected override void SUCCESS_EXIT(){ }
}
