/*
 * Base class for moving units: it holds the ability stats, a path finder component and a buff
 * agent, and runs a state machine keyed by eUNIT_STATE. SetNextState only records a requested
 * state. Tick first calls ChangeUpdate, which runs the old state's EXIT, binds the ENTER, UPDATE
 * and EXIT methods named after the new state and runs ENTER; Tick then runs the bound UPDATE,
 * attack delay, buffs and avatar. The class also applies damage and healing to m_ability, tracks
 * spawned VFX objects so a state change can destroy them, and can draw a debug circle with a
 * LineRenderer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// Subclasses change behaviour by overriding the STATE_ENTER, STATE_UPDATE and STATE_EXIT methods,
/// which ChangeUpdate finds from the state's name.
/// </summary>
public class KUnit : KActor
{
    #region MEMBER
    public LineRenderer m_lineRender;

	/// <summary>
	/// Number of circle segments for the debug sight ring; the line renderer holds one more vertex
	/// than this so the ring closes.
	/// </summary>
	public int m_numSegments = 30;

	/// <summary>
	/// Both states start at MAX, so the first SetNextState to any real state differs from the
	/// current one and is applied.
	/// </summary>
	protected eUNIT_STATE m_currentState = eUNIT_STATE.MAX;
	protected eUNIT_STATE m_nextState = eUNIT_STATE.MAX;

	protected KAgentBuff m_buffAgent = null;
	protected KPathFinder m_pathFinder = null;
	protected eUNIT_GRADE m_unitGrade;

	protected KUnitAbility m_ability = null;
	protected KUnitData m_unitData = null;

	protected float m_attackDelayTime = 0.0f;
	protected Vector3 m_endPos = Vector3.zero;
	protected Vector3 m_targetPos = Vector3.zero;
	protected Vector3 m_holdPos = Vector3.zero;
	protected Vector3 m_lastAttackDirection = Vector3.zero;
    protected bool m_invincible = false;
    protected TypeDefine.W2MonsterInfo m_monInfo = null;
    
    /// <summary>
    /// Effects added through AddVFx; every accepted SetNextState destroys them all.
    /// </summary>
    protected List<GameObject> m_goVFxs = new List<GameObject>();
    /// <summary>
    /// One effect per buff type, because AddBuffVFx uses Dictionary.Add.
    /// </summary>
    protected Dictionary< eBUFF_TYPE, GameObject > m_buffVFxs = new Dictionary<eBUFF_TYPE, GameObject>(); 
    
    protected float m_rageTime   = 0.0f;
    /// <summary>
    /// Damage values saved when rage mode turns on and written back when it turns off.
    /// </summary>
    private float m_originMinDamage = 0.0f;
    private float m_originMaxDamage = 0.0f;

    protected float m_standTime = 0.0f;

    /// <summary>
    /// Handle of the direction-move coroutine, kept so that a new SetMoveDirection or any state
    /// change can stop it.
    /// </summary>
    protected Coroutine m_coMove = null;
    protected Coroutine m_coGuided = null;

    /// <summary>
    /// Start as no-ops, so the first ChangeUpdate's exit call does nothing before real state
    /// methods are bound.
    /// </summary>
    public Action DoFsmEnter = Ktl.DoNothing;
    public Action DoFsmUpdate = Ktl.DoNothing;
    public Action DoFsmExit = Ktl.DoNothing;

    // unit destroy callback
    public Action DoDestory;
    public Action DoDie;
	#endregion   

	public virtual void DEVELOP_INIT()
	{
        // The renderer is added only once; later calls keep the existing one.
        if( null != m_lineRender ) return; // 이미 처리됨

        m_lineRender = gameObject.AddComponent<LineRenderer>();
		
        Color col = new Color( 1.0f, 0.0f, 0.0f, 1.0f );
        m_lineRender.material = new Material( Shader.Find( "Particles/Additive" ) );
		m_lineRender.SetColors( col, col );
		m_lineRender.SetWidth( 0.05f, 0.05f );
		// Sets 31 vertices for the default 30 segments; the last one repeats the first point to
		// close the ring.
		m_lineRender.SetVertexCount( m_numSegments + 1 );
	}

	public virtual void DEVELOP_DRAW_SIGHT()
	{
		if( m_lineRender == null ) return;
		
		// Draws a ring with a fixed radius of 4 around the unit, not the sight distance. With 30
		// segments each step is 2π/30 (12°), and point 30 lands at 360°, back on point 0.
		const float tau = Mathf.PI * 2.0f;
		float theta = 0.0f;
		float degreeFract = tau / m_numSegments;

		for( int i = 0; i < m_numSegments + 1; i++ )
		{
			float r = 4.0f;

			float x = r * Mathf.Cos(theta);
			float y = r * Mathf.Sin(theta);

			// Raised 0.01 above the unit's height so the ring is not drawn exactly on the ground
			// plane.
			Vector3 pos = new Vector3( x, 0.01f, y );
			pos += this.transform.position;
			m_lineRender.SetPosition( i, pos );

			theta += degreeFract;
		}		
	}

	public TypeDefine.W2MonsterInfo UnitInfo { get { return m_monInfo; } set { m_monInfo = value; } }
    public KUnitData UnitData { get { return m_unitData; } set { m_unitData = value; } }
	/// <summary>
	/// Created on first access, so callers never receive null here even before Init.
	/// </summary>
	public KAgentBuff AgentBuff { get {	if( m_buffAgent == null ) m_buffAgent = new KAgentBuff();	return m_buffAgent; } }	
	public KUnitAbility Ablility { get { return m_ability; } }
    public bool Invincible { get { return m_invincible; } set { m_invincible = value; } }

	public eUNIT_STATE CurrentState { get { return m_currentState; } }
	public eUNIT_GRADE UnitGrade { get { return m_unitGrade; } set { m_unitGrade = value; } }

	//---------------------------------------------------------------------------------------------------
	public override bool Init()
	{
        // The avatar is initialised before the path finder and before anything that might animate
        // it.
        base.Init();

        // Make Component Avatar first
        m_avatar.Init();

		// make pathFinder managed component
		if( null == m_pathFinder ) m_pathFinder = gameObject.AddComponent<KPathFinder>();
        // An existing path finder is reused and initialised again.
        m_pathFinder.Init();
		
		// make buff agent
		if( m_buffAgent == null ) m_buffAgent = new KAgentBuff();

		// make unit ability instance
        if( m_ability == null ) m_ability = new KUnitAbility();

		// The spawn position becomes the centre of the base PATROL_ENTER.
		m_holdPos = gameObject.transform.position;
        Invincible = false;

        return true;
	}

	public void SetLevel( int level )
	{
		// Creates the ability if needed, so the level can be set before Init.
		if( m_ability == null ) m_ability = new KUnitAbility();
		m_ability.m_level = level;
	}

	public virtual void PlayPickupSound(){}

	public virtual void InitAbility( int index ){ }

	public virtual void Reset() {}

	//---------------------------------------------------------------------------------------------------
	public override void Tick()
	{
		// Applies any state requested during the previous frame before this frame's update runs.
		// This order makes a request take effect one Tick after it is made, unless
		// ChangeUpdateImmediate is used.
		ChangeUpdate();
        
		// Copies the ability's time scale each frame, and the avatar is ticked with the same value
		// at the end.
		this.TimeScale = m_ability.m_timeScale;

        base.Tick();
		
		DoFsmUpdate();

		UpdateAttackDelay();
		
		UpdateBuffs();
		
		if( m_avatar != null ) m_avatar.Tick( m_ability.m_timeScale );
    }
    
    private void UpdateBuffs()
    {
        if( m_buffAgent == null ) return;
        m_buffAgent.Tick();
        // The heal reduction stays active while this timer is above zero; see SetRecoveryHP.
        if( m_ability.m_healReduceTime > 0.0f ) m_ability.m_healReduceTime -= KTime.deltaTime;
    }

	public void OnBuffAction() 
	{
		 m_buffAgent.OnAction();
	}
	//---------------------------------------------------------------------------------------------------
	private void UpdateAttackDelay()
	{
		if( m_attackDelayTime <= 0.0f ) return;

		// Attack speeds above 1 shorten the delay, and anything up to 1 runs in real time. E.g. a
		// 1.0 s delay at speed 2 drains 2×deltaTime per frame and ends after 0.5 s, while speed
		// 0.5 still takes 1.0 s.
		if( m_ability.m_attackSpeed > 1.0f )
		{
			float speedRate = KTime.deltaTime * m_ability.m_attackSpeed;
			m_attackDelayTime -= speedRate;
		}
		else
		{
			m_attackDelayTime -= KTime.deltaTime;
		}
	}

    protected float m_regenerationHpTime = 0.0f;
    protected float m_regenerationMpTime = 0.0f;
    //---------------------------------------------------------------------------------------------------
    protected virtual void UpdateRegeneration()
    {
        // There is no regeneration while dead, stunned or returning.
        if( m_currentState == eUNIT_STATE.DIE || m_currentState == eUNIT_STATE.STUN || m_currentState == eUNIT_STATE.RETURN )
            return;

        if( null == m_ability ) return;

        // HP regenerates only for a living unit below max. MP has no HP check, so it can still
        // refill at 0 HP.
        if( 0.0f < m_ability.m_regenerationHP && 0.0f < m_ability.m_HP && m_ability.m_HP < m_ability.m_maxHP )
        {
            m_regenerationHpTime += KTime.deltaTime;
            if( 1.0f <= m_regenerationHpTime )
            {
                // Subtracting 1.0 instead of resetting keeps the leftover time. With 0.4 s frames
                // the timer reads 0.4, 0.8, then 1.2, which heals once and leaves 0.2. Only one
                // tick is granted per call.
                m_regenerationHpTime -= 1.0f;
				// Regeneration ticks show the heal font but skip the heal VFX.
				SetRecoveryHP( m_ability.m_regenerationHP, false );
            }
        }

        if( 0.0f < m_ability.m_regenerationMP && m_ability.m_MP < m_ability.m_maxMP )
        {
            m_regenerationMpTime += KTime.deltaTime;
            if( 1.0f <= m_regenerationMpTime )
            {
                m_regenerationMpTime -= 1.0f;
                SetRecoveryMP( m_ability.m_regenerationMP, false );
            }
        }
    }
    
	protected bool IsPossibleAttack()
	{
		// True once the delay set by an attack has counted down to zero or below.
		if( m_attackDelayTime <= 0.0f )
			return true;

		return false;
	}

	//---------------------------------------------------------------------------------------------------
	protected bool IsInsideSkillRange()
	{
		// m_targetActor must be a KUnit; otherwise target is null and the next line throws.
		KUnit target = m_targetActor as KUnit;
		// Reach is half the target's size plus the skill range. Squared distances are compared to
		// avoid a square root: size 2 and range 1.5 give 2.5, checked against 6.25.
		float range = ( target.Ablility.m_size * 0.5f ) + this.Ablility.m_skillRange;
		if( Vector3.SqrMagnitude( m_targetActor.transform.position - base.transform.position ) <= ( range * range ) )
			return true;

		return false;
	}

	//---------------------------------------------------------------------------------------------------
	protected bool IsInsideAttackRange()
	{
		KUnit target = m_targetActor as KUnit;
		// Same test as IsInsideSkillRange but with AttackRange, and it requires a KUnit target as
		// well.
		float range = ( target.Ablility.m_size * 0.5f) + this.Ablility.AttackRange;
		if( Vector3.SqrMagnitude( m_targetActor.transform.position - base.transform.position ) <= ( range * range ) )
			return true;

		return false;
	}
	

	//---------------------------------------------------------------------------------------------------
	public void SetEndPosition( Vector3 pos )
	{
		m_endPos = pos;
	}

	//---------------------------------------------------------------------------------------------------
	public override void SetMove( Vector3 pos )
	{
		// The base TRACE_UPDATE measures arrival against m_targetPos.
		m_targetPos = pos;
		m_pathFinder.SetMove( pos );
    }

	//---------------------------------------------------------------------------------------------------
	public override void SetMove( Vector3 dir, float speed )
	{
		// Normalising means only speed sets the move's magnitude; a zero vector stays zero.
		dir.Normalize();
		m_pathFinder.SetMove( dir, speed );
    }

    //---------------------------------------------------------------------------------------------------
    public void SetMoveDirection( Vector3 dir, float duration )
    {
        // A running direction move is replaced, not stacked.
        if( null != m_coMove ) StopCoroutine( m_coMove );
        // The run speed is read once when the move starts; later speed changes do not affect it.
        m_coMove = StartCoroutine( CoMoveDirection( dir, this.Ablility.RunSpeed, duration ) );
    }

    //---------------------------------------------------------------------------------------------------
    public void SetGuided( float rotateSpeed, float duration )
    {
        if( null != m_coGuided ) StopCoroutine( m_coGuided );
        m_coGuided = StartCoroutine( CoGuided( rotateSpeed, duration ) );
    }

    //---------------------------------------------------------------------------------------------------
    IEnumerator CoMoveDirection( Vector3 dir, float speed, float duration )
    {
        // Reissues the move every frame until duration runs out. ChangeUpdate also stops this
        // coroutine on any state change.
        while( duration > 0.0f )
        {
            duration -= KTime.deltaTime;
            m_pathFinder.SetMove( dir, speed );
            yield return null;
        }
    }

    //---------------------------------------------------------------------------------------------------
    IEnumerator CoGuided( float rotateSpeed, float duration )
    {
        yield return null;
    }

	//---------------------------------------------------------------------------------------------------
	public virtual void SetNextState( eUNIT_STATE state )
    {
        // A request for the current state is ignored. Requests for other states overwrite any
        // earlier request made in the same frame.
        if( m_currentState == state ) return;
        
        m_nextState = state;

	    // m_buffAgent must exist here (Init creates it), because a DIE request releases all
	    // debuffs at once.
	    if( m_nextState == eUNIT_STATE.DIE )
           m_buffAgent.ReleaseAllDebuff();
    
        // Tracked effects are destroyed when the request is made, even if a later request replaces
        // it before ChangeUpdate.
        RemoveAllVFx();
    }
    
	//---------------------------------------------------------------------------------------------------
	public virtual void SetRecoveryHP( float heal, bool useVFX = true )
	{
        // While the reduce timer runs, heal loses the share given by m_healReduce through
        // KUtil.GetPercentValue. The font below shows the reduced amount.
        if( 0.0f < m_ability.m_healReduceTime ) heal -= KUtil.GetPercentValue( heal, m_ability.m_healReduce );

        m_ability.AddHP( heal );
		m_avatar.SetHpbarValue( m_ability.HpRate );
       
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddHealFont( gameObject.transform.position, heal );		
       
		if( useVFX ) KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx( gameObject, "vfx/kvfx_heal_0001", "root", Vector3.zero, 1.0f, 1.0f, 0.0f );
	}
	public void SetRecoveryMP( float heal, bool useVFX = true  )
	{
        m_ability.AddMP( heal );
        m_avatar.SetMpbarValue( m_ability.MpRate );

        // MP changes also refresh the game window's MP display; MP heals have no reduction step.
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
		    
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddHealMPFont( gameObject.transform.position, heal );
        
		if( useVFX ) KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx( gameObject, "vfx/kvfx_heal_0001", "root", Vector3.zero, 1.0f, 1.0f, 0.0f );
	}
    
	//---------------------------------------------------------------------------------------------------
	public override float SetDamage( eELEMENT element, float damage, int attackerID, int level, bool critical = false )
    {
        // Invincible, dying or already at zero HP units take nothing and report 0.
        if( m_invincible ) return 0.0f;
        if( IsDie() ) return 0.0f;
        if( m_ability.m_HP <= 0.0f ) return 0.0f;

		// 몬스터 저항력 계산
        switch( element )
        {
            // Physical damage is reduced by Defense and the four listed elements by Resist; any
            // other element passes through unchanged.
            case eELEMENT.PHYSICAL:
                damage = KCalculation.CalculationPhysicalDamage( damage, m_ability.Defense, level );
                break;
            case eELEMENT.FIRE:
            case eELEMENT.COLD:
            case eELEMENT.LIGHTNING:
            case eELEMENT.POISON:
                damage = KCalculation.CalculationElementDamage( damage, m_ability.Resist, level );
                break;
        }

		// Redue Percent
        damage -= KUtil.GetPercentValue( damage, m_ability.m_reduceDamage );
        // After the flat reduction, a hit always deals at least 1.
        if( damage < 1.0f ) damage = 1.0f;

		// 레벨 업데이트 2014.02.28
        int deltaLevel = level - m_ability.m_level;
        // The level difference is clamped to ±50, so it changes damage by at most ±50%.
        if( deltaLevel < -50 ) deltaLevel = -50;
        if( deltaLevel > 50 ) deltaLevel = 50;
        // Each level of difference is worth 1%, rounded up. Damage 100 from level 60 against level
        // 50 adds 10, giving 110. From level 40 the result is 90. Damage 15 at -10 levels gives
        // -1.5, which rounds up to -1, giving 14.
        damage += Mathf.CeilToInt( damage * deltaLevel * 0.01f );
        if( damage < 1.0f ) damage = 1.0f;

		// Buff Damage Proc
		float procDamage = 0.0f;
		// The buff agent returns the amount its buffs take off this hit.
		if( null != m_buffAgent ) procDamage = m_buffAgent.OnDamage( attackerID, level, damage );
        damage -= procDamage;

		// Reflect Damage
		KUnit attacker = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit( attackerID );
		procDamage = 0.0f;
		// The attacker's buffs can add damage on hit; attackers not found by the manager add
		// nothing.
		if( attacker ) procDamage = attacker.AgentBuff.OnHitDamage( this, damage );
		damage += procDamage;

		// Decrease HP
		m_ability.m_HP -= damage;
		// HP is clamped at zero, but reaching zero does not change the state here.
		if( m_ability.m_HP <= 0.0f ) m_ability.m_HP = 0.0f;

        // Renderer White Color
        m_avatar.SHADER.ActiveLerpColor( Color.white, 0.10f );

        // Update HP bar
        m_avatar.SetHpbarValue( m_ability.HpRate );

        // View Damage Font
        KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddDamageFont( gameObject.transform.position, damage, m_team, critical  );        
        // Returns the final damage after all steps, which is also the amount shown in the damage
        // font.
        return damage;
    }

	//---------------------------------------------------------------------------------------------------
	public virtual void SetAttackDirection( Vector3 direction )
	{
		m_lastAttackDirection = direction;
    }

	//---------------------------------------------------------------------------------------------------
	public bool IsDie()
	{
		// A queued DIE also counts, so a unit is treated as dead from the moment the request is
		// made.
		if( m_currentState == eUNIT_STATE.DIE ) return true;
		if( m_nextState == eUNIT_STATE.DIE ) return true;

		return false;
	}

	//---------------------------------------------------------------------------------------------------
	public override bool IsPossibleHit()
	{
        // A unit spawning, dead, getting ready or about to die cannot be hit.
        if (this.m_currentState == eUNIT_STATE.GEN ||this.m_currentState == eUNIT_STATE.DIE || this.m_currentState == eUNIT_STATE.READY || m_nextState == eUNIT_STATE.DIE) 
            return false;

        if( m_invincible ) return false;

        return true;
    }

	//---------------------------------------------------------------------------------------------------
	public override bool IsAliveTarget()
	{
		// Target이 Null이면 Dead
		if( null == m_targetActor ) return false;

		// Target 상태가 DIE일 경우 Dead
		KUnit target = m_targetActor as KUnit;
		// m_targetActor must be a KUnit here; a non-unit target would leave target null.
		if( target.m_currentState == eUNIT_STATE.DIE ) return false;
		
		return true;
	}    
    
    //---------------------------------------------------------------------------------------------------
    public void AddBuffVFx( eBUFF_TYPE type, GameObject go ) { m_buffVFxs.Add( type, go ); }
    //---------------------------------------------------------------------------------------------------
    public void RemoveBuffVFx( eBUFF_TYPE type )
    {
        GameObject vfx = null;
        // Does nothing if no effect is stored for this type.
        if( m_buffVFxs.TryGetValue( type, out vfx ) )
        {
            NGUITools.Destroy( vfx );
            m_buffVFxs.Remove( type );
        } 
    }
    
    //---------------------------------------------------------------------------------------------------
    public void RemoveAllBuffVFx()
    {
        Dictionary<eBUFF_TYPE, GameObject>.Enumerator iter = m_buffVFxs.GetEnumerator();
        while( iter.MoveNext() )
        {
            GameObject vfx = iter.Current.Value;
            NGUITools.Destroy(vfx);
        }
        // Clearing after the loop avoids changing the dictionary while it is being enumerated.
        m_buffVFxs.Clear();
    }

    //---------------------------------------------------------------------------------------------------
    public void AddVFx( GameObject go ){ m_goVFxs.Add( go ); }
    //---------------------------------------------------------------------------------------------------
    public void RemoveAllVFx()
    {
        for( int i = 0; i < m_goVFxs.Count; i++ )
        {
            GameObject vfx = m_goVFxs[i];
            NGUITools.Destroy(vfx);
        }
        // Entries are destroyed and then dropped, so the list never holds destroyed objects
        // afterwards.
        m_goVFxs.Clear();
    }

    //---------------------------------------------------------------------------------------------------
    public virtual void UpdatePickup() { }

    //---------------------------------------------------------------------------------------------------
    public void SetRageMode( bool isRangeMode )
    {
        // Turning rage on saves the current damage range and multiplies it by ten, e.g. 20–30
        // becomes 200–300.
        if( isRangeMode )
        {
            m_originMinDamage = m_ability.m_attackMinDamage;
            m_originMaxDamage = m_ability.m_attackMaxDamage;
            m_ability.m_attackMinDamage *= 10.0f;
            m_ability.m_attackMaxDamage *= 10.0f;

            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "RAGE MODE!!!!" );

        	KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( this.TM.position, eBUFF_FONT.RAGE_MODE );
        }        
        else
        {
            // Turning rage off sets m_rageTime to 60 and restores a saved value only if it is
            // nonzero.
            m_rageTime = 60.0f;
            if( m_originMinDamage != 0.0f ) m_ability.m_attackMinDamage = m_originMinDamage;
            if( m_originMaxDamage != 0.0f ) m_ability.m_attackMaxDamage = m_originMaxDamage;
            KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage( "RELEASE RAGE~" );
        }
    }	
	#region FINITE_STATE_MACHINE

    //---------------------------------------------------------------------------------------------------
    public void ChangeUpdateImmediate( eUNIT_STATE state )
    {
        // Requests and applies the state at once, instead of waiting for the next Tick.
        SetNextState( state );
        ChangeUpdate();
    }

	//---------------------------------------------------------------------------------------------------
	public virtual void ChangeUpdate()
	{
		if( m_nextState == m_currentState ) return;

		m_currentState = m_nextState;
		
        // Any direction move started with SetMoveDirection ends on a state change.
        if( null != m_coMove ) StopCoroutine( m_coMove );

        // Runs before the delegates are rebound, so it is still the old state's EXIT.
        DoFsmExit();

		// Bind state methods by reflection
	    DoFsmEnter   = Ktl.ConfigureDelegate<Action, KUnit, eUNIT_STATE>( "ENTER",  this, Ktl.DoNothing, m_currentState );
        DoFsmUpdate  = Ktl.ConfigureDelegate<Action, KUnit, eUNIT_STATE>( "UPDATE", this, Ktl.DoNothing, m_currentState );
        DoFsmExit    = Ktl.ConfigureDelegate<Action, KUnit, eUNIT_STATE>( "EXIT",   this, Ktl.DoNothing, m_currentState );

	    // ENTER runs only after all three delegates are bound, so an ENTER that queues another
	    // state leaves it for the next ChangeUpdate.
	    DoFsmEnter();
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void WAIT_ENTER() {}
	protected virtual void WAIT_UPDATE(){}
	protected virtual void WAIT_EXIT() {}

	//---------------------------------------------------------------------------------------------------
	protected virtual void GEN_ENTER() {}
	protected virtual void GEN_UPDATE(){}
	protected virtual void GEN_EXIT() {}

	//---------------------------------------------------------------------------------------------------
	protected virtual void READY_ENTER() {}
	protected virtual void READY_UPDATE(){}
	protected virtual void READY_EXIT() {}

	//---------------------------------------------------------------------------------------------------
	protected virtual void STAND_ENTER()
    { 
	    // Stops any path movement before the stand animation plays.
	    m_pathFinder.Stop();
	    m_avatar.SetAnimation( "stand", true, 1.0f, 0.08f );
    }
	//---------------------------------------------------------------------------------------------------
	protected virtual void STAND_UPDATE()
	{ 	// 3초 후 산책함
		// m_standTime is not reset on entry, so time left over from an earlier stand that did not
		// reach 3 s counts toward this one.
		m_standTime += KTime.deltaTime;
		if( m_standTime > 3.0f  )
		{
			m_standTime = 0.0f;
			SetNextState( eUNIT_STATE.PATROL );
		}
	}
	//---------------------------------------------------------------------------------------------------
	protected virtual void STAND_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void FOLLOW_ENTER() { }
	protected virtual void FOLLOW_UPDATE(){  }
	protected virtual void FOLLOW_EXIT(){ }
   
	//---------------------------------------------------------------------------------------------------
	protected float m_patrolToggle = 1.0f;
	protected float m_patrolTime = 3.0f;
	protected virtual void PATROL_ENTER()
	{
		// 현재 위치와 간격을 랜덤하게 선택
		m_patrolTime = UnityEngine.Random.Range( 1.0f, 3.0f );
		float range = 3.0f;
		float randX = UnityEngine.Random.Range( -range, range );
		float randZ = UnityEngine.Random.Range(  0.0f,  range*m_patrolToggle );
		Vector3 pos = m_holdPos + new Vector3( randX, 0.0f, randZ );
		// Alternates the z side of the next patrol, from 0..3 to 0..-3.
		m_patrolToggle *= -1.0f;
		// 목적지 길찾아 걸어가서 일정시간 대기한다

		m_actionCtrl.Load( m_actionIndex, "walk", 1.0f );
		m_pathFinder.SetSpeed( this.Ablility.WalkSpeed );
		m_pathFinder.SetMove( pos );
    }
	//---------------------------------------------------------------------------------------------------
	protected virtual void PATROL_UPDATE()
	{
		m_pathFinder.Tick();
		
		m_patrolTime -= KTime.deltaTime;

		// Ends on arrival within 0.5 or when the timer runs out, whichever comes first.
		if( m_pathFinder.IsReachedByDistance( 0.5f ) || m_patrolTime <= 0.0f )
		{
			this.SetNextState( eUNIT_STATE.STAND );
		}
	}
	//---------------------------------------------------------------------------------------------------
	protected virtual void PATROL_EXIT() { }
	
	//---------------------------------------------------------------------------------------------------
	protected virtual void TRACE_ENTER()
	{
		m_avatar.SetAnimation( "run", true, this.Ablility.RunActionSpeed, 0.08f );
        m_pathFinder.SetSpeed( this.Ablility.RunSpeed );
    }

	//---------------------------------------------------------------------------------------------------
	protected virtual void TRACE_UPDATE()
	{
		m_pathFinder.Tick();

	    // Compute Last Distance
	    if( Vector3.Distance( m_targetPos, this.transform.position ) <= 0.5f )
	    {
		    SetNextState( eUNIT_STATE.STAND );
	    }
    }

	//---------------------------------------------------------------------------------------------------
	protected virtual void TRACE_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void SUCCESS_ENTER() { }
	protected virtual void SUCCESS_UPDATE() { }
	protected virtual void SUCCESS_EXIT() { }
   
	//---------------------------------------------------------------------------------------------------
    protected virtual void PARKOUR_ENTER() { }
    protected virtual void PARKOUR_UPDATE() { }
    protected virtual void PARKOUR_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void ATTACK_ENTER() { }
	protected virtual void ATTACK_UPDATE() { }
	protected virtual void ATTACK_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void SKILL_ENTER() { }
	protected virtual void SKILL_UPDATE() { }
	protected virtual void SKILL_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void STUN_ENTER() { }
	protected virtual void STUN_UPDATE() { }
	protected virtual void STUN_EXIT() { }

	//---------------------------------------------------------------------------------------------------
    public Vector3 m_pullPosition = Vector3.zero;
	protected virtual void PULL_ENTER() 
	{
	    m_pathFinder.Stop();
		m_actionCtrl.Load( m_actionIndex, "stand", 1.0f );
    }

	//---------------------------------------------------------------------------------------------------
	protected virtual void PULL_UPDATE() 
	{
        Vector3 pos = m_pullPosition;
        Vector3 myPos = this.TM.position;
        // Flattening both heights makes the pull direction horizontal only.
        pos.y = myPos.y = 0.0f;

        Vector3 dir = pos - myPos;
        float speed = 10.0f;

        // Moves at a fixed speed of 10 toward the pull point each update until it is within 0.5.
        SetMove( dir, speed );

        if( KUtil.IsInsideDistance( this.TM.position, m_pullPosition, 0.5f ) )
            this.SetNextState( eUNIT_STATE.STAND );
    }

	//---------------------------------------------------------------------------------------------------
	protected virtual void PULL_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void GROGGY_ENTER() { }
	protected virtual void GROGGY_UPDATE() { }
	protected virtual void GROGGY_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void FREEZE_ENTER() 
	{
		// Stops both the action controller and the avatar animation and tints the skin, holding
		// the unit still until FREEZE_EXIT.
		m_actionCtrl.Stop();
		m_avatar.AnimationStop();
		m_avatar.SHADER.SetSkinColor( new Color( 0.0f, 0.5f, 1.0f ), true );

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont( this.TM.position, eBUFF_FONT.FREEZE );
	}
	//---------------------------------------------------------------------------------------------------
 	protected virtual void FREEZE_UPDATE(){ }
	//---------------------------------------------------------------------------------------------------
	protected virtual void FREEZE_EXIT()
	{
		// Restarts both and calls SetSkinColor with a different color and false.
		m_actionCtrl.Play();
		m_avatar.AnimationPlay();
		m_avatar.SHADER.SetSkinColor( new Color( 0.0f, 0.25f, 1.0f ), false );
    }

	//---------------------------------------------------------------------------------------------------
	protected virtual void DIE_ENTER() 
	{
		// Hides both the HP and MP bars on death.
		m_avatar.SetVisibleHpBar( false );
		m_avatar.SetVisibelMpBar( false );
	}
	//---------------------------------------------------------------------------------------------------
	protected virtual void DIE_UPDATE() { }
	//---------------------------------------------------------------------------------------------------
	protected virtual void DIE_EXIT() 
	{ 
	}

	//---------------------------------------------------------------------------------------------------
	protected virtual void RETURN_ENTER() { }
	protected virtual void RETURN_UPDATE() { }
	protected virtual void RETURN_EXIT() { }

	//---------------------------------------------------------------------------------------------------
	protected virtual void RESURRECTION_ENTER() { }
	protected virtual void RESURRECTION_UPDATE() { }
	protected virtual void RESURRECTION_EXIT() { }
    #endregion
}
