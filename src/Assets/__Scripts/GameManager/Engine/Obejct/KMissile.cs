/*
 * Each Tick moves the missile by its type, runs UpdateHit against every unit, then counts down
 * m_duration. Hit goes through KAttackManager when the owner unit still exists and an action path
 * is set, otherwise it damages directly. m_applyIDs stops a piercing missile from hitting one unit
 * twice.
 */
using UnityEngine;
using System.Collections.Generic;

//! 투사체: 직선(STRAIGHT), 제자리(FIXED_POS), 유도(GUIDED).
//! 다른 팀 유닛에 닿으면 맞힌다 (액션 경로가 있으면 KAttackManager 로, 없으면 바로 데미지).
//! IgnoreTarget 이면 관통해서 유닛마다 한 번씩, 아니면 처음 맞힌 유닛에서 사라진다. Duration 이 지나면 사라진다.
public class KMissile : KActor {
	eMISSILE_TYPE m_missileType = eMISSILE_TYPE.STRAIGHT;
	int m_masterID;
	float m_speed;
	float m_damage;
	int m_attackerLevel;
	string m_actionPath;
	float m_duration;
	string m_destoryVFxName;
	eELEMENT m_element = eELEMENT.PHYSICAL;
	bool m_ignoreTarget;
	float m_radius = 0.5f;
	bool m_isRemove = false;
	List<int> m_applyIDs = new List<int>();

	public int MasterID{ set{ m_masterID = value; } }
	public float Speed{ set{ m_speed = value; } }
	public float Damage{ set{ m_damage = value; } }
	public int AttackerLevel{ set{ m_attackerLevel = value; } }
	public string ActionPath{ set{ m_actionPath = value; } }
	public float Duration{ set{ m_duration = value; } }
	public string DestoryVFxName{ set{ m_destoryVFxName = value; } }
	public eELEMENT Element{ set{ m_element = value; } }
	public bool IgnoreTarget{ set{ m_ignoreTarget = value; } }
	public float Radius{ set{ m_radius = value; } }

	public void SetUpdate(eMISSILE_TYPE type){
		m_missileType = type;
	}

	//! pos 에서 튕겨 나가 상대 팀의 투사체가 된다
	public void Bounce(Vector3 pos){
		// Points away from pos, flattened to the ground; if pos is the missile's own position, it
		// reverses its facing instead.
		Vector3 dir = TM.position - pos;
		dir.y = 0.0f;
		if( KUtil.IsZero(dir) )
			dir = -TM.forward;
		TM.rotation = Quaternion.LookRotation(dir);
		m_team = ( eTEAM_TYPE.RED == m_team ) ? eTEAM_TYPE.BLUE : eTEAM_TYPE.RED;
		m_targetActor = null;
		// A guided missile loses its target on bounce, so from here it flies straight.
		m_missileType = ( eMISSILE_TYPE.GUIDED == m_missileType ) ? eMISSILE_TYPE.STRAIGHT : m_missileType;
		m_applyIDs.Clear();
	}

	public override bool IsRemove(){
		return m_isRemove;
	}

	public override void Tick(){
		// Once removed, Tick returns at once, so the missile neither moves nor hits again.
		if( m_isRemove )
			return;

		base.Tick();

		// Scaled by this actor's tick scale and used for both movement and the duration countdown.
		float deltaTime = KTime.deltaTime * m_tickScale;
		switch( m_missileType ){
		case eMISSILE_TYPE.GUIDED:
			KUnit target = m_targetActor as KUnit;
			// Steers toward a live target's centre; a dead or missing target leaves the heading as
			// it is.
			if( null != target && false == target.IsDie() ){
				Vector3 dir = GetCenter(target) - TM.position;
				if( false == KUtil.IsZero(dir) )
					TM.rotation = Quaternion.LookRotation(dir);
			}
			TM.position += TM.forward * m_speed * deltaTime;
			break;
		case eMISSILE_TYPE.STRAIGHT:
			TM.position += TM.forward * m_speed * deltaTime;
			break;
		case eMISSILE_TYPE.FIXED_POS:
			break;
		}

		UpdateHit();
		// A hit may already have removed the missile; stopping here keeps Remove from running
		// twice.
		if( m_isRemove )
			return;

		m_duration -= deltaTime;
		if( m_duration <= 0.0f )
			Remove();
	}

	//! 유닛은 크기만 한 구로 본다
	Vector3 GetCenter(KUnit unit){
		// Example: a unit of size 2 standing at y 0 has its centre at y 1 and a hit sphere of
		// radius 1.
		return unit.TM.position + Vector3.up * ( unit.Ablility.m_size * 0.5f );
	}

	void UpdateHit(){
		List<KUnit> units = KMonoSingletonGeneratable<KActorManager>.Instance.m_units;
		for( int i = 0; i < units.Count; ++i ){
			KUnit unit = units[i];
			if( false == unit.IsPossibleHit() )
				continue;
			if( m_team == unit.Team )
				continue;
			if( m_applyIDs.Contains(unit.ID) )
				continue;
			if( false == KUtil.IsCollisionSphere(TM.position, GetCenter(unit), m_radius, unit.Ablility.m_size * 0.5f) )
				continue;

			Hit(unit);
			// Without IgnoreTarget the first unit hit ends the missile; with it the unit's ID is
			// recorded so later frames skip that unit.
			if( false == m_ignoreTarget ){
				Remove();
				return;
			}
			m_applyIDs.Add(unit.ID);
		}
	}

	void Hit(KUnit defence){
		KUnit offense = KMonoSingletonGeneratable<KActorManager>.Instance.GetUnit(m_masterID);
		if( null != offense && false == string.IsNullOrEmpty(m_actionPath) )
			KMonoSingletonGeneratable<KAttackManager>.Instance.AddAttack(m_damage, offense, defence, m_actionPath);
		else
			defence.SetDamage(m_element, m_damage, m_masterID, m_attackerLevel, false);
	}

	void Remove(){
		m_isRemove = true;
		if( false == string.IsNullOrEmpty(m_destoryVFxName) )
			KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(null, m_destoryVFxName, string.Empty, TM.position, 1.0f, 1.0f, 0.0f);
		KMonoSingletonGeneratable<KActorManager>.Instance.RemoveMissile(this);
	}
}
