/*
 * Weapon item that derives a damage range, attack range and attack speed, then feeds them into the
 * unit's ability and tooltips. InitItem sets the damage range from m_performanceValue widened by
 * the data's min and max gap percentages. It adds the enchant weapon bonus to both ends, then
 * copies range and speed from the data. ApplyAbility adds the damage and overwrites range and
 * speed. GetDescription estimates damage per second from the stats and crit and speed options.
 */
using UnityEngine;

public class KWeaponItem : KItem
{
	//무기 정보
	public int					m_weaponMinDamage;
	public int					m_weaponMaxDamage;
	public float				m_range;				//사거리
	public float				m_weaponSpeed;			//공격 속도
	public int					m_baseMin;
	/// <summary>
	/// Damage snapshot taken after enchant in the one-argument InitItem.
	/// </summary>
	public int					m_baseMax;

	public override eITEM_CATEGORY GetCategory()
	{
		return eITEM_CATEGORY.WEAPON;
	}

	public override void InitItem(KItemData data, int enchantLevel)
	{
		KWeaponItemData weaponItemData = (KWeaponItemData)data;

		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		// Both ends start from the same m_performanceValue, so the gap percentages alone set how
		// wide the range is.
		m_weaponMinDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMin);
		m_weaponMaxDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMax);

		// The (int) cast drops any fractional part of the bonus instead of rounding up as armor
		// does; both ends get the same flat amount.
		m_weaponMinDamage += (int)enchantData.m_weaponUp;
		m_weaponMaxDamage += (int)enchantData.m_weaponUp;
		
		m_range = weaponItemData.m_range;
		m_weaponSpeed = weaponItemData.m_weaponSpeed;
		
		base.InitItem(data);
	}
	
	public override void InitItem(KItemData data)
	{
		KWeaponItemData weaponItemData = (KWeaponItemData)data;

		int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		m_weaponMinDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMin);
		m_weaponMaxDamage = m_performanceValue + KUtil.GetPercentValue(m_performanceValue, weaponItemData.m_damageGapMax);
		
		m_weaponMinDamage += (int)enchantData.m_weaponUp;
		m_weaponMaxDamage += (int)enchantData.m_weaponUp;
		
		m_range = weaponItemData.m_range;
		m_weaponSpeed = weaponItemData.m_weaponSpeed;
		
		m_baseMin = m_weaponMinDamage;
		m_baseMax = m_weaponMaxDamage;
		
		base.InitItem(data);
	}

	public override void ApplyAbility(ref KUnitAbility ability)
	{
		ability.m_attackMinDamage += m_weaponMinDamage;
		ability.m_attackMaxDamage += m_weaponMaxDamage;
		// Attack range is overwritten rather than added, so the weapon's value replaces any
		// earlier value.
		ability.m_attackRange = m_range;

		// Skill range follows the weapon only below 3: a range of 2 gives 2, while 3 or 5 gives
		// 1.5.
		if( m_range >= 3.0f )
		{
			ability.m_skillRange  = 1.5f;
		}
		else
		{
			ability.m_skillRange  = m_range;
		}
		ability.m_baseAttackSpeed = m_weaponSpeed;
		ability.m_attackSpeed = m_weaponSpeed;
		// Skill speed is multiplied, so 1.0 with a weapon speed of 1.2 becomes 1.2, and each call
		// compounds it.
		ability.m_skillSpeed *= m_weaponSpeed;
		
		base.ApplyAbility(ref ability);
	}
	
	public override string GetItemDescription()
	{
		string desc;

		KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
		
		KWeaponItemData weaponItemData = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);
		
		float percentMin = weaponItemData.m_PvariationMin;
		float percentMax = weaponItemData.m_PvariationMax;
		
		//퍼센트 값에 따른 색 
		desc  = KString.Format("{0}무기 공격력 {1} - {2}\n", KItem.GetStringQuality( m_performanceValue2, percentMin, percentMax ), m_weaponMinDamage, m_weaponMaxDamage );

		// Closes the quality color so the speed and range text uses the default color.
		desc += "[-]";
		desc += KString.Format("초당 공격 횟수 {0:F2}    ", m_weaponSpeed );
		desc += KString.Format("사거리 {0:F2}\n", m_range);

		// Side effect: other code can read the bare min - max text from m_itemDescValue.
		m_itemDescValue = KString.Format("{0} - {1}", m_weaponMinDamage, m_weaponMaxDamage );

		return desc;
	}

	public override string GetDescription()
	{
		string desc;

		//improvedCriticalPercent 과   criticalPercent의 
		//추가 옵션 값을 받아서 계산한다.
		float improvedCriticalPercent = 5.0f;
		// Starting crit chance 5 and crit damage 50, both percentages; options add to these.
		float improvedCriticalDamage = 50.0f;
		float extraOptionPercent = 0;

		// Only the first value of each option counts, and only attack speed, crit chance and crit
		// damage options affect the estimate.
		for(int i=0; i<m_options.Count; ++i)
		{ 
			KOption option = m_options[i];

			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData( option.m_index );

			switch(optionData.m_type)
			{
				case eOPTION_TYPE.ATTACK_SPEED:
					extraOptionPercent  += option.m_values[0];
					break;

				case eOPTION_TYPE.CRITICAL_PER:
					improvedCriticalPercent  += option.m_values[0];
					break;

				case eOPTION_TYPE.CRITICAL_DMG:
					improvedCriticalDamage  += option.m_values[0];
					break;
			}
		}

		//전체 DPS 계산
		float fullDps = ( m_weaponMinDamage + m_weaponMaxDamage ) * 0.5f * m_weaponSpeed * ( 1 + ( improvedCriticalPercent / 100.0f ) * ( improvedCriticalDamage / 100.0f ) ) * ( 1 + ( extraOptionPercent / 100.0f ) );
		// Example: 90 to 110 damage, speed 1.5 and no options give 100 × 1.5 × 1.025 = 153.75,
		// shown as 154. A 10 attack-speed option makes it 169.125, shown as 170.
		desc = KString.Format("초당 공격력 {0}", Mathf.CeilToInt( fullDps ) );

		m_descValue = KString.Format("{0}", Mathf.CeilToInt( fullDps ));

		return desc;
	}


}
