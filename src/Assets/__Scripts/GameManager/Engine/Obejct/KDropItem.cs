using UnityEngine;

//! 바닥에 떨어진 아이템. 캐릭터나 펫이 주울 거리에 오면 (KActorManager.FindPossiblePickupItem) 그 유닛에게 날아가
//! 층 가방(ChampInfo.AddBag)에 들어간다. 가방이 그새 차면 그 자리에 다시 놓인다.
public class KDropItem : KActor {
	protected eDROPITEM_STATE m_currentState = eDROPITEM_STATE.STAY;
	protected KItem m_item;
	protected KUnit m_pickupUnit;
	protected Transform m_tmPickup;
	protected Vector3 lo;		// 날아가기 시작한 위치
	protected float ln;			// 날아간 정도 0 ~ 1

	public bool IsPossiblePickup{
		get{ return eDROPITEM_STATE.STAY == m_currentState; }
	}

	public KItem Item{
		get{ return m_item; }
	}

	public override bool Init(){
		base.Init();
		m_tm = gameObject.transform;
		m_currentState = eDROPITEM_STATE.STAY;
		return true;
	}

	public void SetItemInfo(int index, eITEM_CLASS itemClass, int level){
		m_item = KMonoSingletonGeneratable<KItemGenerator>.Instance.AcquireItem(index, itemClass);
		m_item.m_level = level;
	}

	public void SetPickupUnit(KUnit unit){
		m_pickupUnit = unit;
		m_tmPickup = unit.TM;
		lo = m_tm.position;
		ln = 0.0f;
		m_currentState = eDROPITEM_STATE.PICKUP;
	}

	public override bool IsRemove(){
		return eDROPITEM_STATE.DISAPPEAR == m_currentState;
	}

	public override void Tick(){
		base.Tick();

		switch( m_currentState ){
		case eDROPITEM_STATE.STAY:
			STAY_UPDATE();
			break;
		case eDROPITEM_STATE.PICKUP:
			PICKUP_UPDATE();
			break;
		}
	}

	//! 바닥에서 주워가기를 기다린다
	protected virtual void STAY_UPDATE(){
	}

	protected virtual void PICKUP_UPDATE(){
		ln += KTime.deltaTime * 4f;
		if( ln >= 1f ){
			if( Pickup() ){
				m_currentState = eDROPITEM_STATE.DISAPPEAR;
				m_pickupUnit.PlayPickupSound();
				KMonoSingletonGeneratable<KActorManager>.Instance.RemoveDrop( this );
			} else {
				m_currentState = eDROPITEM_STATE.STAY;
			}
			return;
		}

		m_tm.position = Vector3.Lerp( lo, m_tmPickup.position, ln );
	}

	//! 주운 것을 챙긴다. 못 챙기면 false. 캐릭터가 포탈로 들어간 뒤에는 (가방은 이미 마을로 보냈다) 챙기지 않는다.
	protected virtual bool Pickup(){
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
		if( eUNIT_STATE.RETURN == champ.CurrentState && champ.Invincible ){
			return false;
		}
		return KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddBag( m_item );
	}
}
