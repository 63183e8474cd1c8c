/*
 * Builds an armor piece's defense value and reports it, in the same way as the accessory's
 * resistance. InitItem sets m_defense to m_performanceValue plus the enchant armor bonus and then
 * runs base setup. ApplyAbility adds m_defense to the unit's physical defense before the options
 * apply. GetDescription renders the value with a quality color.
 */
using UnityEngine;

public class KArmorItem : KItem
{
	public int					m_defense;
	
	public override eITEM_CATEGORY GetCategory()
	{
		return eITEM_CATEGORY.WEAR;
	}
	
	public override void InitItem(KItemData data, int enchantLevel)
	{
		KArmorItemData armorItemData = (KArmorItemData)data;
		
		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		// m_performanceValue is read here, so it has to be set before either InitItem overload is
		// called.
		m_defense = m_performanceValue;
		
		// A fractional armorUp rounds up, so 1.2 adds 2.
		m_defense += Mathf.CeilToInt((float)enchantData.m_armorUp);
		
		base.InitItem(data);
	}
	
	public override void InitItem(KItemData data)
	{
		KArmorItemData armorItemData = (KArmorItemData)data;
		
		int enchantLevel = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEnchantLevel(GetCategory());
		KEnchantData enchantData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnchantDataByLevel(enchantLevel);
		
		m_defense = m_performanceValue;
		
		m_defense += Mathf.CeilToInt((float)enchantData.m_armorUp);
		
		base.InitItem(data);
	}

	public override void ApplyAbility(ref KUnitAbility ability)
	{		
		ability.m_defense += m_defense;
		
		base.ApplyAbility(ref ability);
	}
	
	public override string GetDescription()
	{
		string desc;
		
		KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
		
		KArmorItemData armorItemData = (KArmorItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_index);
		
		float percentMin = armorItemData.m_PvariationMin;
		float percentMax = armorItemData.m_PvariationMax;
		
		// The quality tag colors the whole line until the [-] appended below.
		desc = KString.Format( "{0}방어력 {1}", KItem.GetStringQuality(m_performanceValue2, percentMin, percentMax), m_defense );

		desc += "[-]";

		m_descValue = KString.Format("{0}", m_defense);

		return desc;
	}
}
