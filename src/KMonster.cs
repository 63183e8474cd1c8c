/*
 * Drives a monster unit through a state machine: READY loads the model, GEN drops it in, STAND
 * looks for a champion, PATROL wanders, TRACE chases, ATTACK strikes or casts a skill, and DIE
 * pays out rewards and removes the body. InitAbility scales stats from the level balance table and
 * the monster's percentages, then draws random buffs by grade and size. Each state's
 * ENTER/UPDATE/EXIT handlers request the next state through SetNextState rather than switching
 * directly. Tick runs the rage and skill cooldown timers alongside the base update. Movement is
 * delegated to m_pathFinder, ticked only in PATROL and TRACE.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TypeDefine;
using Pathfinding;

public class KMonster : KUnit
{
	/// <summary>
	/// Seconds left before another skill may be chosen; set to 5 when the skill bag empties and
	/// counted down in Tick.
	/// </summary>
	private float m_skillCoolTime;
	/// <summary>
	/// Number of boss drop items still to be dispensed one by one in DIE_UPDATE; stays 0 for normal
	/// monsters.
	/// </summary>
	private int m_itemDropCount;
	/// <summary>
	/// Countdown to the next boss item drop. It is reset to 0 on death, so the first item drops on
	/// the first DIE_UPDATE.
	/// </summary>
	private float m_dropTime;
	/// <summary>
	/// Bag of skill numbers not yet used in the current round. It is refilled with
	/// 0..m_skillCount-1 only when empty, so every skill is used once before any repeats.
	/// </summary>
	private List<int> m_skillStack = new List<int>();

	//------------------------------------------------------------------------
	/// <summary>
	///	생성자
	/// </summary>
	//------------------------------------------------------------------------
	public KMonster()
	{
	}
	//------------------------------------------------------------------------
	/// <summary>
	/// 초기화 함수
	/// </summary>
	//------------------------------------------------------------------------
	public override bool Init()
	{
		base.Init();

		// A rage time of 0 keeps Tick from triggering rage until GEN_EXIT starts the 60-second
		// timer.
		ChangeUpdateImmediate( eUNIT_STATE.STAND );
		// 패트롤 시간 초기화
		m_rageTime = 0f;

		return true;
	}

	//------------------------------------------------------------------------
	/// <summary>
	/// 능력치를 KDataManager에서 불러와서 저장한다.
	///	<para> index를 이용      </para>
	/// </summary>
	//------------------------------------------------------------------------
	public override void InitAbility(int index)
	{
		m_index = index;

		// Loads table data by index before the ability is built; m_actionIndex selects the
		// animation set used by every m_actionCtrl.Load below.
		KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(index);
		m_actionIndex = monData.m_actionIndex;

		if( m_ability == null )
		{
			m_ability = new KUnitAbility();
		}
		//몬스터는 다이나믹 크기.
		m_ability.m_size = monData.m_size;

		//---------------능력치 정해짐.
		KEnemyAbilityByLevel enemyBalance = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel(m_ability.m_level);
		float commonHp = enemyBalance.m_hp;
		// Each stat is the level-wide base value scaled by this monster's percentage from its
		// table row, via KUtil.GetPercentValue.
		m_ability.HP = KUtil.GetPercentValue( commonHp, monData.m_HP );
		float commonAttack = enemyBalance.m_attack;
		m_ability.m_attackMinDamage = KUtil.GetPercentValue( commonAttack, monData.m_minATK );
		m_ability.m_attackMaxDamage = KUtil.GetPercentValue( commonAttack, monData.m_maxATK );
		float commonDefence = enemyBalance.m_defense;
		m_ability.m_defense = KUtil.GetPercentValue( commonDefence, monData.m_DEF );
		m_ability.m_magicDefense = 0;
		m_ability.m_walkSpeed = monData.m_walkSpeed;
		m_ability.m_runSpeed = monData.m_runSpeed;
		m_ability.m_attackSpeed = monData.m_ATKspeed;
		m_ability.m_sightDistance = monData.m_sight;
		m_ability.m_attackRange = monData.m_ATKrange;
		m_ability.m_skillRange = 0;
		m_ability.m_healReduceTime = 0;
		m_ability.m_healReduce = 0;

		m_ability.m_debuffAttackSpeed1 = 0;	//몬/챔에는 적용 안되고, 타워 공격속도에만 적용됨.
		m_ability.m_immuneStun = false;
		m_ability.m_immuneFreez = false;
		m_ability.m_immunePull = false;

		// Pools used for random buff draws: the buff lists keyed by m_typeIndex, and the list of
		// type keys still available. Drawing removes the type from both, so one monster gets at
		// most one buff per type in each draw.
		Dictionary<int, List<KBuffData>> randomBuffListDic = new Dictionary<int, List<KBuffData>>();
		List<int> listBuffType = new List<int>();

		// SPECIAL doubles HP and damage and draws 3 champion buffs; UNIQUE multiplies HP by 3 and
		// damage by 3.5 and draws 4 unique buffs. Other grades keep the base stats.
		switch( m_unitGrade )
		{
			case eUNIT_GRADE.SPECIAL:
				
				m_ability.HP = m_ability.m_maxHP * 2.0f;
				m_ability.m_attackMinDamage = m_ability.m_attackMinDamage * 2.0f;
				m_ability.m_attackMaxDamage = m_ability.m_attackMaxDamage * 2.0f;

				foreach (var pair in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas) {
					KBuffData buffData = pair.Value;
					if (buffData.m_isChampion) {
						List<KBuffData> listBuffData;
						if (!randomBuffListDic.TryGetValue(buffData.m_typeIndex, out listBuffData)) {
							listBuffData = new List<KBuffData>();
							randomBuffListDic.Add(buffData.m_typeIndex, listBuffData);
							listBuffType.Add(buffData.m_typeIndex);
						}

						listBuffData.Add(buffData);
					}
				}

				// Each pass picks a random remaining type, removes it from the pool, then picks
				// one random buff of that type. Only the non-zero values among m_value1 and
				// m_value2 are passed to AddBuff.
				for(int i = 0; i < 3; i++) {
					List<KBuffData> listBuffData;
					var typeIndex = UnityEngine.Random.Range(0, listBuffType.Count);
					var buffType = listBuffType[typeIndex];
					listBuffType.Remove(buffType);

					randomBuffListDic.TryGetValue(buffType, out listBuffData);
					randomBuffListDic.Remove(buffType);

					var dataIndex = UnityEngine.Random.Range(0, listBuffData.Count);
					var buffData = listBuffData[dataIndex];
					listBuffData.Remove(buffData);

					List<float> _values = new List<float>();
					if (buffData.m_value1 != 0) {
						_values.Add(buffData.m_value1);
					}
					if (buffData.m_value2 != 0) {
						_values.Add(buffData.m_value2);
					}

					AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);

					KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}", buffData.m_type.ToString()));
				}
			break;
			
			case eUNIT_GRADE.UNIQUE:
				m_ability.HP = m_ability.m_maxHP * 3.0f;
				m_ability.m_attackMinDamage = m_ability.m_attackMinDamage * 3.5f;
				m_ability.m_attackMaxDamage = m_ability.m_attackMaxDamage * 3.5f;

				foreach (var pair in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas) {
					KBuffData buffData = pair.Value;
					if (buffData.m_isUnique) {
						List<KBuffData> listBuffData;
						if (!randomBuffListDic.TryGetValue(buffData.m_typeIndex, out listBuffData)) {
							listBuffData = new List<KBuffData>();
							randomBuffListDic.Add(buffData.m_typeIndex, listBuffData);
							listBuffType.Add(buffData.m_typeIndex);
						}

						listBuffData.Add(buffData);
					}
				}

				for(int i = 0; i < 4; i++) {
					List<KBuffData> listBuffData;
					var typeIndex = UnityEngine.Random.Range(0, listBuffType.Count);
					var buffType = listBuffType[typeIndex];
					listBuffType.Remove(buffType);

					randomBuffListDic.TryGetValue(buffType, out listBuffData);
					randomBuffListDic.Remove(buffType);

					var dataIndex = UnityEngine.Random.Range(0, listBuffData.Count);
					var buffData = listBuffData[dataIndex];
					listBuffData.Remove(buffData);

					List<float> _values = new List<float>();
					if (buffData.m_value1 != 0) {
						_values.Add(buffData.m_value1);
					}
					if (buffData.m_value2 != 0) {
						_values.Add(buffData.m_value2);
					}

					AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);

					KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}", buffData.m_type.ToString()));
				}
			break;
		}

		// Large monsters get stun, freeze and pull immunity plus 4 boss buffs. The pools are not
		// cleared here, so for a SPECIAL or UNIQUE monster any champion or unique types not drawn
		// above stay eligible alongside the boss types.
		if(monData.m_isLarge != 0)
		{
			m_ability.m_immuneStun = true;
			m_ability.m_immuneFreez = true;
			m_ability.m_immunePull = true;

			foreach (var pair in KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas) {
				KBuffData buffData = pair.Value;
				if (buffData.m_isBoss) {
					List<KBuffData> listBuffData;
					if (!randomBuffListDic.TryGetValue(buffData.m_typeIndex, out listBuffData)) {
						listBuffData = new List<KBuffData>();
						randomBuffListDic.Add(buffData.m_typeIndex, listBuffData);
						listBuffType.Add(buffData.m_typeIndex);
					}

					listBuffData.Add(buffData);
				}
			}

			for(int i = 0; i < 4; i++) {
				List<KBuffData> listBuffData;
				var typeIndex = UnityEngine.Random.Range(0, listBuffType.Count);
				var buffType = listBuffType[typeIndex];
				listBuffType.Remove(buffType);

				randomBuffListDic.TryGetValue(buffType, out listBuffData);
				randomBuffListDic.Remove(buffType);

				var dataIndex = UnityEngine.Random.Range(0, listBuffData.Count);
				var buffData = listBuffData[dataIndex];
				listBuffData.Remove(buffData);

				List<float> _values = new List<float>();
				if (buffData.m_value1 != 0) {
					_values.Add(buffData.m_value1);
				}
				if (buffData.m_value2 != 0) {
					_values.Add(buffData.m_value2);
				}

				AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);

				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}", buffData.m_type.ToString()));
			}
		}

		m_ability.m_runSpeedRate = 1f;

		// Fixed buffs listed in the monster's own table row are applied on top of any random ones,
		// using the same non-zero value filtering.
		for (int buffIndex = 0; buffIndex < monData.m_buffs.Count; buffIndex++) {
			var buffIndices = monData.m_buffs[buffIndex];
			var buffData = KMonoSingletonGeneratable<KDataManager>.Instance.GetBuffData(buffIndices);
			List<float> _values = new List<float>();
			if (buffData.m_value1 != 0) {
				_values.Add(buffData.m_value1);
			}
			if (buffData.m_value2 != 0) {
				_values.Add(buffData.m_value2);
			}
			AgentBuff.AddBuff(buffData.m_type, this, buffData.m_duration, _values);
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	Update 함수
	/// </summary>
	//------------------------------------------------------------------------
	public override void Tick()
	{
		base.Tick();

		// The rage timer fires SetRageMode(true) once, on the frame it crosses zero. After that it
		// stays non-positive and is skipped.
		if( m_rageTime > 0)
		{
			m_rageTime -= KTime.deltaTime;
			if( m_rageTime <= 0 )
			{
				SetRageMode( true );
			}
		}

		if( m_skillCoolTime > 0 )
		{
			m_skillCoolTime -= KTime.deltaTime;
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	데미지를 받음
	/// </summary>
	//------------------------------------------------------------------------
	public override float SetDamage(eELEMENT element, float damage, int attackerID, int level, bool critical)
	{
		// Notifies the actor manager before damage is applied. The base call's return value is
		// discarded and this override always returns 0.
		KMonoSingletonGeneratable<KActorManager>.Instance.Aggro();
		base.SetDamage(element,damage, attackerID, level, critical);

		// Death is only requested here; DIE_ENTER runs when the state machine processes
		// m_nextState.
		if( m_ability.m_HP <= 0 )
		{
			SetNextState( eUNIT_STATE.DIE );
		}

		return 0;
	}

	public override void SetNextState(eUNIT_STATE state)
	{
		// Re-requesting the current state is ignored, so its ENTER handler does not rerun.
		if( m_currentState == state )
			return;

		//죽은 상태에서는 들어오면 안되는 애들.
		if( m_nextState == eUNIT_STATE.DIE )
			return;

		// Once DIE is queued it blocks every later request, so a killing blow cannot be
		// overwritten by a STAND or ATTACK request made later in the same frame.
		m_nextState = state;

		// 상태 변환시 재생중인 환영은 모두 삭제
		RemoveAllVFx();		
	}

	public override bool IsPossibleHit()
	{
		// Dead or invincible monsters cannot be hit.
		if( m_currentState == eUNIT_STATE.DIE )
			return false;

		if(m_invincible == true)
			return false;

		return true;
	}
	//------------------------------------------------------------------------
	/// <summary>
	///	준비 시작
	/// </summary>
	//------------------------------------------------------------------------
	protected override void READY_ENTER()
	{
		//--------------모델링 로딩 & 에니메이션 로딩
		m_actionCtrl.Load(m_actionIndex, "stand", 1);
	}
	//------------------------------------------------------------------------
	/// <summary>
	///	준비 중
	///	<para> 에셋번들 로딩이 끝났다고 판단. 이제 생성과정 시작</para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void READY_UPDATE()
	{
		{
			// Moves to GEN on the first update after READY_ENTER, without checking whether loading
			// has finished.
			SetNextState( eUNIT_STATE.GEN );
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	GEN 상태 진입.
	/// </summary>
	//------------------------------------------------------------------------
	protected override void GEN_ENTER()
	{
		// 스프링 스크립트 생성이 안 되어있다면 생성.
		KSpring springScript = this.Avatar.gameObject.GetComponent<KSpring>();
		// KSpring must be present before the tween ends, because the tween's oncomplete calls
		// "Spring" on the avatar object.
		if( springScript == null )
		{
			this.Avatar.gameObject.AddComponent<KSpring>();
		}

		// 높이에서 떨어지도록 이동.
		// 수행 시간, Trasform
		float fallingTime = UnityEngine.Random.Range(1.0f, 1.5f);
		// The avatar tweens to a point SPRING_HEIGHT above its transform over 1–1.5 s, easing in
		// cubically, and Spring is called when the tween finishes.
		Vector3 endPos = new Vector3( TM.position.x, TM.position.y + KSpring.SPRING_HEIGHT, TM.position.z);

		iTween.MoveTo(this.Avatar.gameObject, iTween.Hash( "position", endPos, "time", fallingTime, "easetype", iTween.EaseType.easeInCubic, "oncomplete","Spring","oncompletetarget", this.Avatar.gameObject));

		// CoGen runs alongside the tween and controls the timing of the shadow, effect, sound and
		// the switch to STAND.
		StartCoroutine( "CoGen" );
	}
	//------------------------------------------------------------------------
	/// <summary>
	///	GEN 상태 진행. 
	/// </summary>
	//------------------------------------------------------------------------
	protected override void GEN_UPDATE()
	{

	}

	/// <summary>
	/// The 60-second rage timer starts only once the unit leaves GEN.
	/// </summary>
	protected override void GEN_EXIT()
	{
		//패트롤 시간 초기화
		m_rageTime = 60;
	}
	
	/// <summary>
	/// After 1 s it shows the shadow and plays the landing effect and sound. After another second
	/// it requests STAND, so GEN lasts about 2 s whatever the tween time.
	/// </summary>
	private IEnumerator CoGen()
	{
		yield return new WaitForSeconds( 1.0f );
		
		Shadow.gameObject.SetActive( true );
		
		// 이펙트
		KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(gameObject, "vfx/kvfx_gen_0001", string.Empty, TM.position, 1.0f, 1, 0f );

		// 착지 소리
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_landing_0001" );
		
		yield return new WaitForSeconds( 1.0f );
		
		SetNextState( eUNIT_STATE.STAND );
	}


	//------------------------------------------------------------------------
	/// <summary>
	///	Idle 상태 진입.
	///	<para> 에니메이션 캐스팅, </para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void STAND_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "stand", 1);
		m_shadow.gameObject.SetActive( true );

		// With m_standTime at 3, the first update that finds no champion already passes the "> 3"
		// test (for positive deltaTime) and switches to PATROL, resetting the counter to 0.
		m_standTime = 3;

		AgentBuff.Active = true;
	}
	//------------------------------------------------------------------------
	/// <summary>
	///	Idle 상태 진행. 
	///	<para> 지정된 시간동안만 정지하고 있다가</para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void STAND_UPDATE()
	{
		// With a live target, the monster attacks when in range and the attack timing allows it,
		// otherwise it traces. In range but not ready, it waits in STAND.
		if( IsAliveTarget() )
		{
			if( IsInsideAttackRange() )
			{
				// 타이밍이 적합하면 즉시 공격
				if( IsPossibleAttack() )
				{
					SetNextState( eUNIT_STATE.ATTACK );
				}
			}
			else
			{
				// 적을 발견하면 Trace 상태
				SetNextState( eUNIT_STATE.TRACE );
			}
			return;
		}
		else
		{
			// 타겟을 찾는다.
			m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion(this);
			// AgentBuff.OnBattleStart fires only when a champion is newly found from STAND, not
			// when combat resumes with an existing target.
			if( null != m_targetActor )
			{
				SetNextState( eUNIT_STATE.TRACE );
				AgentBuff.OnBattleStart();
			}
			else
			{
				m_standTime += KTime.deltaTime;
				if( m_standTime > 3 )
				{
					m_standTime = 0;
					SetNextState( eUNIT_STATE.PATROL );
				}
			}
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	패틀 상태 진행. 
	///	<para> 패틀 진행</para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void PATROL_UPDATE()
	{
		// The path finder moves only when ticked, so this call is what actually moves the monster
		// during patrol.
		m_pathFinder.Tick();
		m_patrolTime -= KTime.deltaTime;

		// A nearby champion interrupts patrol. Otherwise patrol ends at 0.5 units from the path
		// target or when m_patrolTime runs out.
		m_targetActor = KMonoSingletonGeneratable<KActorManager>.Instance.FindNearChampion( this );
		if( null != m_targetActor )
		{
			SetNextState(eUNIT_STATE.TRACE);
		}
		else if(m_pathFinder.IsReachedByDistance(0.5f) || m_patrolTime <= 0)
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	Trace 상태 진입.
	///	<para> 이동대상에게 이동 하도록 AI시작</para> 
	/// </summary>
	//------------------------------------------------------------------------
	protected override void TRACE_ENTER()
	{
		// Running animation speed and path speed both come from the ability. Following the
		// target's Transform lets the path track a moving champion.
		m_actionCtrl.Load( m_actionIndex, "run", Ablility.RunActionSpeed);
		m_pathFinder.SetSpeed(Ablility.RunSpeed);
		m_pathFinder.SetMoveTarget( m_targetActor.transform );
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	Trace 상태 진행. 
	///	<para> 이동 대상에게 이동 진행</para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void TRACE_UPDATE()
	{
		// Losing the target falls back to STAND, which searches for a new champion.
		if( !IsAliveTarget() )
		{
			SetNextState( eUNIT_STATE.STAND );
			return;
		}

		m_pathFinder.Tick();
		{
			if( IsInsideAttackRange() )
			{
				SetNextState( eUNIT_STATE.ATTACK );
			}
		}
	}
	
	//------------------------------------------------------------------------
	/// <summary>
	///	일반 공격 상태 진입.
	///	<para> 지정된 액션을 재생하고. 타격 콜백을 지연 시간별로 제시함.</para>
	///	<para> 타겟이 사라질 수 있는 가능성을 미리 체크 후 바로 스탠드 상태로  </para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void ATTACK_ENTER()
	{
		if( !IsAliveTarget() )
		{
			return;
		}

		// Faces the target in Y before any animation starts.
		this.transform.rotation = KUtil.GetRotationY( m_targetActor.transform.position, this.transform.position );

		// 몬스터는 가끔씩 스킬을 쓴다.
		if( m_unitData.m_skillCount > 0 )
		{
			// 스킬 사용시
			int rand = UnityEngine.Random.Range(0, 100);
			// There is a 50% chance per attack of using a skill, but only while the cooldown is
			// over. Otherwise it falls through to a normal attack.
			if( rand < 50 && m_skillCoolTime <= 0 )
			{
				if( m_skillStack.Count == 0 )
				{
					for( int i=0; i<m_unitData.m_skillCount; i++ )
					{
						m_skillStack.Add( i);
					}
				}

				// Picks a random skill number from the bag and removes it. Example with 3 skills:
				// draws might go 2, 0, 1, and after the third draw the bag is empty and a 5 s
				// cooldown starts.
				int skillInedx = UnityEngine.Random.Range(0, m_skillStack.Count );
				int skillNum = m_skillStack[ skillInedx ];
				m_skillStack.Remove( skillNum );

				if( m_skillStack.Count == 0 )
				{
					m_skillCoolTime = 5;
				}

				int actionIndex = m_unitData.m_skillActionIndexs[ skillNum ];
				// A skill action index of 0 means the skill animation lives in the monster's own
				// action set.
				if( actionIndex == 0)
				{
					m_actionCtrl.Load( m_actionIndex, "skill_" + skillNum, 1);
				}
				else
				{
					m_actionCtrl.Load( actionIndex, "skill_" + skillNum, 1);
				}
			}
			else if( m_unitData.m_normalAttackCount > 1 )
			{ // 스킬 사용하지 않는 경우 NormalAttackCount가 1 이상이면 루프 도는 일반공격 사용
				// Random.Range with int bounds excludes the maximum, so with 3 normal attacks the
				// clip is attack_0, attack_1 or attack_2.
				int randAttackNum = UnityEngine.Random.Range(0, m_unitData.m_normalAttackCount);
				m_actionCtrl.Load( m_actionIndex, "attack" + "_" + randAttackNum, Ablility.m_attackSpeed);
				// The attack delay is the inverse of attack speed; for example an attack speed of
				// 2 gives 0.5 s. The skill branch leaves this value unchanged.
				m_attackDelayTime = 1/Ablility.m_attackSpeed;
			}
			else
			{
				m_actionCtrl.Load( m_actionIndex, "attack", Ablility.m_attackSpeed);
				m_attackDelayTime = 1/Ablility.m_attackSpeed;
			}
		}
		else if( m_unitData.m_normalAttackCount > 1 )
		{
			int randAttackNum = UnityEngine.Random.Range(0, m_unitData.m_normalAttackCount);
			m_actionCtrl.Load( m_actionIndex, "attack" + "_" + randAttackNum, Ablility.m_attackSpeed);
			m_attackDelayTime = 1/Ablility.m_attackSpeed;
		}
		else
		{
			m_actionCtrl.Load( m_actionIndex, "attack", Ablility.m_attackSpeed);
			m_attackDelayTime = 1/Ablility.m_attackSpeed;
		}
	}
	//------------------------------------------------------------------------
	/// <summary>
	///	일반 공격 상태 진행.
	///	<para> 액션이 끝나면 Idle 상태로 다시 이동.</para>
	/// </summary>
	//------------------------------------------------------------------------
	protected override void ATTACK_UPDATE()
	{
		// Returns to STAND when the attack or skill animation ends, and STAND decides whether to
		// attack again.
		if( !m_actionCtrl.IsActive() )
		{
			SetNextState(eUNIT_STATE.STAND);
		}
	}

	//------------------------------------------------------------------------
	/// <summary>
	///	스킬 상태 진입.
	/// </summary>
	//------------------------------------------------------------------------
	protected override void SKILL_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "skill01", Ablility.AttackActionSpeed);
	}

	protected override void SKILL_UPDATE()
	{
	}

	protected override void SKILL_EXIT()
	{
	}

	protected override void GROGGY_ENTER()
	{
		m_actionCtrl.Load(m_actionIndex, "groggy", 1);

		KMonoSingletonGeneratable<KDamageFontManager>.Instance.AddBuffFont(TM.position, eBUFF_FONT.STUN);
	}

	protected override void GROGGY_UPDATE()
	{
	}

	protected override void GROGGY_EXIT()
	{
	}

	protected override void DIE_ENTER()
	{
		base.DIE_ENTER();

		// Buffs are deactivated and debuffs cleared before the body lingers, so no timed effect
		// keeps acting on a dead unit.
		m_buffAgent.Active = false;
		m_buffAgent.ReleaseAllDebuff();

		// Moves the unit to the IGNORE layer and starts the die animation.
		KUtil.SetLayer( this.gameObject, LayerMask.NameToLayer( "IGNORE" ), true );

		// 몬스터의 사망 액션을 진행 : Animation 사망 후 처리 되야할 사안들이 존재함.
		m_actionCtrl.Load(m_actionIndex, "die", 1);

		m_itemDropCount = 0;
		m_dropTime = 0;

		//---------사망 연출 측정 : KI 게임에서만 연출
		if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.GAME )
		{
			//boss의 isLarge가 0보다 크면 큰몸체다.
			if( m_unitData.m_isLarge != 0 )
			{
				KMonoSingletonGeneratable<KQuestManager>.Instance.UpdataQuestProgress(eQUEST_TYPE.KILL_BOSSMONSTER);

				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo.m_bossMonsterKill++;
				KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentBossCount -= 1;

				// Bosses use the plain die coroutine and spread their items over time through
				// DIE_UPDATE, instead of dropping them all at once.
				StartCoroutine( "CoUpdateDie" );

				//드랍 아이템 카운트 체크
				if( UnitInfo != null )
				{
					m_itemDropCount = UnitInfo.m_dropItems.Count;
				}
			}
			else
			{				
				KMonoSingletonGeneratable<KQuestManager>.Instance.UpdataQuestProgress(eQUEST_TYPE.KILL_MONSTER);
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo.m_monsterKill++;

				KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMonsterCount -= 1;

				StartCoroutine( "CoUpdateKnockbackDie" );

				//돈 떨구는  처리
				int dropRate = UnityEngine.Random.Range(0,100);
				// A 60% chance to drop money. The base amount is 8–15 and is scaled by levelRate,
				// clamped to 0.1–1.2. Example: champion level 15 on floor 5 gives 1 - 10*0.01 =
				// 0.9, so 12 becomes floor(10.8) = 10.
				if(dropRate < 60)
				{
					int getMoney = UnityEngine.Random.Range(8, 16);
					float levelRate = 1-(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level - KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber)*0.01f;
					if(levelRate<0.1f)
						levelRate = 0.1f;
					if(levelRate>1.2f)
						levelRate = 1.2f;

					int dropMoney =Mathf.FloorToInt(getMoney*levelRate);
					
					KMonoSingletonGeneratable<KItemGenerator>.Instance.MoneyDrop(this.gameObject.transform.position, dropMoney);
				}

				//스크립트 상에서 지정된 일반 아이템을 떨궈준다.
				if( UnitInfo != null )
				{
					// Normal monsters drop every listed item at once, at the same position.
					foreach(W2MonsterDropItem dropItem in UnitInfo.m_dropItems)
					{
						KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop( TM.position, (int)dropItem.m_itemIndex, (eITEM_CLASS)dropItem.m_itemClass, true, false);
					}
				}
			}
		}

		if( DoDestory != null )
		{
			DoDestory();
		}

		// 챔피언 경험치를 지급한다.
		if( KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentSceneType() == eSCENE_TYPE.GAME )
		{
			// Experience is granted only in the GAME scene, after the drops.
			Exp();
		}
	}

	protected override void DIE_UPDATE()
	{
		//---------여기서 보스몬스터만 드롭 이펙트이 나가도록.
		if( m_itemDropCount < 1)
			return;

		m_dropTime -= KTime.deltaTime;
		if( m_dropTime <= 0 )
		{
			m_itemDropCount -= 1;

			// Takes the first remaining item and removes it from UnitInfo.m_dropItems, changing
			// that list. Items then drop every 0.5/3 ≈ 0.167 s; for example 3 items fall at about
			// 0, 0.167 and 0.333 s.
			W2MonsterDropItem dropItem = UnitInfo.m_dropItems[0];
			UnitInfo.m_dropItems.Remove( dropItem );

			KMonoSingletonGeneratable<KItemGenerator>.Instance.ItemDrop( TM.position, (int)dropItem.m_itemIndex, (eITEM_CLASS)dropItem.m_itemClass, true, false );
			
			m_dropTime = 0.5f/3f;
		}
	}
	protected override void DIE_EXIT ()
	{
	}

	//------------------------------------------------------------------------
	// 경험치를 지급한다.
	//------------------------------------------------------------------------
	private void Exp()
	{
		// Base experience comes from the monster level. m_isLarge 1 multiplies it by 3, m_isLarge
		// 2 by 5, and any other value leaves it unchanged.
		float exp = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyExp( m_ability.m_level );
		switch ( m_unitData.m_isLarge ) {
		case 1:
			exp = exp * 3;
			break;
		case 2:
			exp = exp * 5;
			break;
		}

		// Uses the same clamped level-versus-floor rate as the money drop. Example: 100 base
		// experience at rate 1.2 gives 120, and at rate 0.1 gives 10.
		float levelRate = 1-(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level - KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber)*0.01f;
		if(levelRate<0.1f){
			levelRate = 0.1f;
		}
		if(levelRate>1.2f){
			levelRate = 1.2f;
		}
		
		int championExp =Mathf.FloorToInt(exp*levelRate);

		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddExp( championExp );
	}

	private IEnumerator CoUpdateDie()
	{
		// The corpse stays for 2 s, then dissolves, and only after the dissolve finishes is the
		// unit removed from the actor manager.
		yield return new WaitForSeconds( 2.0f );


		// 사망 후 디졸브 처리.

		yield return StartCoroutine( Avatar.SHADER.CoActiveDissolve( true ) );
		
		// 자기 자신 시체 제거 : 유니티 상에서 사라짐.
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveUnit(this);
	}

	// 밀림 구현
	private IEnumerator CoUpdateKnockbackDie()
	{
		Transform tm = this.transform;
		Quaternion rot;
		float nockbackTime;

		// Turns the body to face back along the last attack direction. The 0.1 s knockback wait
		// counts KTime.deltaTime, while the following 1 s wait uses WaitForSeconds.
		tm.rotation = Quaternion.LookRotation(-m_lastAttackDirection);
		rot = tm.rotation;
		nockbackTime = 0.1f;

		while (true) {
			nockbackTime -= KTime.deltaTime;
			if (nockbackTime <= 0.0f) {
				break;
			}
			yield return null;
		}
		
		yield return new WaitForSeconds( 1.0f );
		
		// 사망 후 디졸브 처리.
		yield return StartCoroutine( Avatar.SHADER.CoActiveDissolve( true ) );
		
		// 자기 자신 시체 제거 : 유니티 상에서 사라짐.
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveUnit(this);
	}
}
