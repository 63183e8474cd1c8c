/*
 * Builds an accessory's magic resistance and reports it. InitItem sets m_resist to
 * m_performanceValue plus the enchant table's resist bonus. ApplyAbility adds m_resist to a unit's
 * magic defense, and GetDescription turns it into a colored label line. m_performanceValue must be
 * filled in before InitItem runs. Base InitItem runs last, so options are set up after the stat.
 */
using UnityEngine;

public class KAccessoryItem : KItem
{
	public int					m_resist;

	public override eITEM_CATEGORY GetCategory()
	{
		return eITEM_CATEGORY.ACCESSORY;
	}

	/// <summary>
	/// The caller supplies the enchant level here; the one-argument overload reads it from the
	/// player's champion for this category instead.
	/// </summary>
	public override void InitItem(KItemData data, int enchantLevel)
	{
		// The cast throws if data is not accessory data, so both overloads require the matching
		// data type.
		KAccesoryItemData accItemData = (KAccesoryItemData)data;
		
		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		m_resist = m_performanceValue;
		
		// CeilToInt rounds a fractional bonus up, so a resistUp of 2.3 adds 3.
		m_resist += Mathf.CeilToInt((float)enchantData.m_resistUp);
		
		base.InitItem(data);
	}
	
	public override void InitItem(KItemData data)
	{
		KAccesoryItemData accItemData = (KAccesoryItemData)data;
		
		int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		m_resist = m_performanceValue;
		
		m_resist += Mathf.CeilToInt((float)enchantData.m_resistUp);
		
		base.InitItem(data);
	}
	

	public override void ApplyAbility(ref KUnitAbility ability)
	{
		ability.m_magicDefense += m_resist;
		
		base.ApplyAbility(ref ability);
	}
	
	public override string GetDescription()
	{
		string desc;
		
		KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
		
		KAccesoryItemData accItemData = (KAccesoryItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);
		
		float percentMin = accItemData.m_PvariationMin;
		float percentMax = accItemData.m_PvariationMax;
		
		// The color tag from GetStringQuality opens before the text and the appended [-] closes
		// it. m_descValue also gets the bare number as a side effect.
		desc = KString.Format("{0}저항력 {1}", KItem.GetStringQuality(m_performanceValue2, percentMin, percentMax), m_resist );

		desc += "[-]";

		m_descValue = KString.Format("{0}", m_resist);

		return desc;
	}
}
