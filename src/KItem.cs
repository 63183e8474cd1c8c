/*
 * Base item holding server fields, options and shared display helpers. Subclasses compute their
 * own stats, then call the base InitItem, which stores the data and runs each option's Init and
 * Apply. ApplyAbility passes the unit ability to each option after the subclass adds its stat. The
 * static helpers map values and classes to NGUI color tags, sprite names and class labels used by
 * windows.
 */
using System.Collections.Generic;
using UnityEngine;

public class KItem
{
	//아이템 기본 정보 참조 
	public KItemData			m_data;

	//서버 정보
	public ulong				m_ID;
	public ushort				m_slotIndex;
	public eITEM_CLASS			m_class;
	public eITEM_TYPE			m_type;
	public string				m_title;
	public string				m_typeName;
	public ulong				m_champID;
	public bool					m_identify;
	public int					m_index;
	public int					m_count;
	public int					m_enchant;
	public int					m_maxEnchant;
	public bool					m_equiped;
	public bool					m_isLock;

	public int					m_requireLevel;
	public int					m_level;
	/// <summary>
	/// Must be set before InitItem, since subclasses derive their main stat from it.
	/// </summary>
	public int					m_performanceValue;		//아이템 성능 판정치			
	public int					m_performanceValue2;	//옵션 성능 판정치
	public int					m_acquireFloorNumber;
	public bool					m_acuire;

	public string				m_descValue;
	public string				m_itemDescValue;
	
	//아이템 옵션 리스트 	
	public List<KOption>		m_options = new List<KOption>();

	//아이템 설명 품질
	public static string GetStringQuality(float value, float min, float max)
	{
		// Example: min 80, max 120 gives a range of 40 and a 20% band of 8. A value of 120 is
		// orange, 112 to 119 is yellow, and anything lower is white.
		float allValue			= max - min;
		// The band is floored, so a range under 5 gives 0 and only values at or above max leave
		// white.
		float addValueByPercent = Mathf.FloorToInt( allValue * 20.0f * 0.01f );

		string quality = string.Empty;
		
		// This is an exact float comparison, so max itself must be hit exactly to get orange.
		if( value == max )
		{
			quality = "[FF5000]";	//오랜지색
		}
		else if( value >= max - addValueByPercent )
		{
			quality = "[FFFF00]";	// 노란색
		}
		else
		{	
			quality = "[FFFFFF]";	// 흰색
		}

		return quality;
	}

	/// <summary>
	/// Same banding as GetStringQuality, but the lowest band uses the normal option blue instead of
	/// white.
	/// </summary>
	public static string GetStringQualityOption(float value, float min, float max)
	{
		float allValue			= max - min;
		float addValueByPercent = Mathf.FloorToInt( allValue * 20.0f * 0.01f );
		
		string quality = string.Empty;
		
		if( value == max )
		{
			quality = "[FF5000]";
		}
		else if( value >= max - addValueByPercent )
		{
			quality = "[FFFF00]";
		}
		else
		{
			quality = "[34A1FD]";
		}
		
		return quality;
	}
	
	
	//아이템 타입 별 색 넣어주는 함수
	public static Color GetItemColor( eITEM_CLASS itemClass )
	{
		// NORMAL and any unlisted class stay white.
		Color color = Color.white;
		
		switch(itemClass)
		{
		case eITEM_CLASS.RARE:
			color = Color.yellow;
			break;
		case eITEM_CLASS.LEGEND:
			color = new Color(1.0f, 0.3137255f, 0.0f);
			break;
		case eITEM_CLASS.SET:
			color = Color.green;
			break;
		}
		
		return color;
	}

	//아이템 종류에 따른 스프라이트 이름 설정 함수 
	public static void GetSpriteNameByClass(eITEM_CLASS itemClass, out string classBack, out string classFrm)
	{
		// SET and any unknown class reuse the legend sprites; every branch assigns both outputs.
		switch(itemClass)
		{
			case eITEM_CLASS.NORMAL:
				classBack = "normal_back";
				classFrm = "normal_frm";
				break;
			case eITEM_CLASS.RARE:
				classBack = "rare_back";
				classFrm = "rare_frm";
				break;
			case eITEM_CLASS.LEGEND:
				classBack = "legend_back";
				classFrm = "legend_frm";
				break;
			case eITEM_CLASS.SET:
				classBack = "legend_back";
				classFrm = "legend_frm";
				break;
			default:
				classBack = "legend_back";
				classFrm = "legend_frm";
				break;
		}
	}
	
	//아이템 종류에 따른 이름
	public static string GetItemClassName(eITEM_CLASS itemClass)
	{
		// Unlisted classes get an empty name.
		string className = string.Empty;
		
		switch(itemClass)
		{
		case eITEM_CLASS.NORMAL:
			className = "일반";
			break;
		case eITEM_CLASS.RARE:
			className = "희귀";
			break;
		case eITEM_CLASS.LEGEND:
			className = "전설";
			break;
		case eITEM_CLASS.SET:
			className = "세트";
			break;
		}
		
		return className;
	}

	/// <summary>
	/// MemberwiseClone shares reference fields, so the copy and the original use the same m_options
	/// list and m_data object.
	/// </summary>
	public object ShallowCopy()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// enchantLevel is not used here; the subclasses consume it before calling the one-argument
	/// base.
	/// </summary>
	public virtual void InitItem(KItemData data, int enchantLevel)
	{
		m_data = data;
		m_requireLevel = m_data.m_requireLevel;
		
		for(int i=0; i<m_options.Count; ++i)
		{
			// Options are initialized and applied in list order, each getting this item as its
			// owner.
			m_options[i].Init(null, data, this);
			m_options[i].Apply();
		}
	}

	public virtual void InitItem(KItemData data)
	{
		m_data = data;
		m_requireLevel = m_data.m_requireLevel;
		
		for(int i=0; i<m_options.Count; ++i)
		{
			m_options[i].Init(null, data, this);
			m_options[i].Apply();
		}
	}
	
	public virtual string GetDescValues()
	{
		return string.Empty;
	}
	
	public virtual string GetItemDescValues()
	{
		return string.Empty;
	}
	
	public virtual string GetDescription()
	{
		return string.Empty;
	}
	
	public virtual string GetItemDescription()
	{
		return string.Empty;
	}
	
	/// <summary>
	/// Builds one line per option: a color for the option's class, a bullet, then each
	/// comma-separated piece of the description template filled with its matching value.
	/// </summary>
	public virtual string GetOptionDescription()
	{
		string desc = string.Empty;
		
		for(int i=0; i<m_options.Count; ++i)
		{
			KOption option = m_options[i];
			
			KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(option.m_index);
			
			if(optionData.m_optionClass == eOPTION_CLASS.LEGEND)
			{
				desc += "[FF5000]";		//전설 옵션 색
			}
			else
			{
				desc += "[34A1FD]";		//일반 옵션 색
			}
			
			desc += "ㆍ ";
			
			// Piece j is paired with m_values[j], m_min[j] and m_max[j], so those arrays need at
			// least as many entries as the template has comma pieces. A template piece cannot
			// contain a literal comma.
			string[] originalDesc = optionData.m_description.Split(',');
			
			for(int j=0; j<originalDesc.Length; ++j)
			{
				desc += GetStringQualityOption(option.m_values[j], optionData.m_min[j], optionData.m_max[j]);

				switch(optionData.m_grow)
				{
					case 1:		//STR
					{
						KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
						
						// For growth types 1 to 3 the shown number is scaled from the item level's
						// performance stat. A result of 0 is raised to 1, so these options never
						// read 0.
						float value = KUtil.GetPercentValueFloor(performance.m_optionSTR, option.m_values[j]);
						
						if(value == 0.0f)
							value = 1.0f;
						
						desc += KString.Format(originalDesc[j], value);
					}
					break;
					case 2:	//VIT
						{
							KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
							
							float value = KUtil.GetPercentValueFloor(performance.m_optionVIT, option.m_values[j]);
							
							if(value == 0.0f)
								value = 1.0f;
							
							desc += KString.Format(originalDesc[j], value);
						}
						break;
					case 3:	//INT
						{
							KPerformanceData performance = KMonoSingletonGeneratable<KDataManager>.Instance.GetPerformance(m_level);
							
							float value = KUtil.GetPercentValueFloor(performance.m_optionINT, option.m_values[j]);
							
							if(value == 0.0f)
								value = 1.0f;
							
							desc += KString.Format(originalDesc[j], value);
						}
						break;
					default:
						desc += KString.Format(originalDesc[j], option.m_values[j]);
						break;
				}
				
				// Each piece ends by switching back to the normal option blue before the next
				// quality tag.
				desc += "[34A1FD]";
			}
			
			desc += "\n";
		}
		
		return desc;
	}

	//카테고리 종류에 따른 데이터를 뱉어주는 함수를 만들어준다.
	public virtual eITEM_CATEGORY GetCategory()
	{
		return eITEM_CATEGORY.NONE;
	}
	
	/// <summary>
	/// Options apply in list order after the subclass has added its own stat, so they see the
	/// updated ability.
	/// </summary>
	public virtual void ApplyAbility(ref KUnitAbility ability)
	{
		for( int i=0; i<m_options.Count; ++i )
		{
			KOption option = m_options[i];
			option.m_ability = ability;
			option.ApplyAbility();
		}
	}
	
	/// <summary>
	/// Unlike ApplyAbility, options here act on the unit directly.
	/// </summary>
	public virtual void ApplyAbilityEx(KUnit unit)
	{
		for( int i = 0; i < m_options.Count; ++i )
		{
			KOption option = m_options[i];
			option.ApplyAbility(unit);
		}
	}
	
}
