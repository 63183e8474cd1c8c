using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! 용병: 펫의 옛 이름. 펫처럼 주인을 따라다니며 아이템을 줍고, 능력치만 용병 테이블(GetMercenaryData)에서 읽는다.
public class KMercenary : KPet
{
	//---------------------------------------------------------------------------------------------------
	public override void InitAbility( int index )
	{
		m_index = index;

		KUnitData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryData( index );

		m_actionIndex = data.m_actionIndex;

		if( null == m_ability ) m_ability = new KUnitAbility();

		m_ability.m_size = data.m_size;
		m_ability.HP = data.m_HP;
		m_ability.m_attackMinDamage = data.m_minATK;
		m_ability.m_attackMaxDamage = data.m_maxATK;
		m_ability.m_defense = data.m_DEF;
		m_ability.m_walkSpeed = data.m_walkSpeed;
		m_ability.m_runSpeed = data.m_runSpeed;
		m_ability.m_attackSpeed = data.m_ATKspeed;
		m_ability.m_sightDistance = data.m_sight;
		m_ability.m_attackRange = data.m_ATKrange;
		m_ability.m_skillRange = 0.0f;
		m_ability.m_pickupDistance = 2.0f;
		m_ability.m_runSpeedRate = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_runSpeedRate * 1.5f;
	}
}
