/*
 * Fills an item detail panel. Init caches the child widgets, and SetItem stores the item and calls
 * UpdateItemInfo, which colours the name and grade by class and then splits on whether the item is
 * identified. Unidentified items get a red title, a question mark and the icon of their drop type.
 * Identified ones get their data icon, a stat line and a title coloured by class.
 */
using UnityEngine;

public class KItemGrid : MonoBehaviour {

    KItem m_item; // 아이템

    UITexture m_image;   // 아이템 이미지
    UISprite m_imageBg;  // 아이템 등급
    UILabel m_title;     // 아이템 대표 이름

    UILabel m_name;         // 아이템 이름
    UILabel m_level;        // 레벨
    UILabel m_description;  // 옵션

    UISprite m_question;     // ? 미감정 스프라이트

    public void Init()
    {
        m_image = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_imageBg = KUtil.FindComponentByName<UISprite>(gameObject, "grade");
        m_title = KUtil.FindComponentByName<UILabel>(gameObject, "title");

        m_name = KUtil.FindComponentByName<UILabel>(gameObject, "name");
        m_level = KUtil.FindComponentByName<UILabel>(gameObject, "level");
        m_description = KUtil.FindComponentByName<UILabel>(gameObject, "desc");

        m_question = KUtil.FindComponentByName<UISprite>(gameObject, "question");
    }

    public void SetItem(KItem item)
    {
        m_item = item;
        UpdateItemInfo();
    }

    public void UpdateItemInfo()
    {
        Color colorGrade = KItem.GetItemColor(m_item.m_class);

        m_name.color = m_imageBg.color = colorGrade;

		if ( !m_item.m_identify)
		{
            m_level.gameObject.SetActive(false);
            m_description.gameObject.SetActive(false);

            m_question.gameObject.SetActive(true);

			m_title.text = m_item.m_title;
			m_title.color = Color.red;
			m_name.text = m_item.m_typeName;

            KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
			m_image.mainTexture = Resources.Load ("texture/icon/" + dropItem.m_imageName) as Texture;
		}
        else
        {
            m_level.gameObject.SetActive(false);
			m_description.gameObject.SetActive( true );
			m_question.gameObject.SetActive( false );
		
            KItemData loaditem = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);

            m_name.text = m_item.m_typeName;
            m_image.mainTexture = Resources.Load("texture/icon/" + loaditem.m_image) as Texture;

			// Types other than weapon and armor leave m_description.text as it was.
			switch( loaditem.m_type )
			{
			case eITEM_TYPE.WEAPON:
				// The cast assumes that an item whose data type is WEAPON is a KWeaponItem
				// instance; the figure shown comes from the item, not from the data.
				KWeaponItem item = (KWeaponItem)m_item;
				KWeaponItemData data = (KWeaponItemData)loaditem;
				m_description.text = KString.Format("{0} 공격력", item.m_weaponMinDamage );
				break;
			case eITEM_TYPE.ARMOR:
				KArmorItemData Adata = (KArmorItemData)loaditem;
				// Armor defense comes from the data table rather than from the item.
				m_description.text = KString.Format("{0}  방어력", Adata.m_defense );
				break;
			}

			// 아이템 이름
			m_title.text = m_item.m_title;
			m_title.color = colorGrade;

			// 기본 아이템의 경우
			if( m_item.m_options.Count == 0 )
			{
				// With no options, the title falls back to the data name, and the name line reads
				// the normal-class name plus the drop type name.
				m_title.text = loaditem.m_name;
                KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
				m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), dropItem.m_name );
			}
        }
    }
}
