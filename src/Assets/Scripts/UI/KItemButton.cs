//
// 이 스크립트는 재사용이 용이한 아이템 버튼입니다.
//
using UnityEngine;

public class KItemButton : MonoBehaviour 
{
    /// <summary>
    /// Set by SetItem and read by the inventory window to build selections and requests.
    /// </summary>
    public KItem m_item;

    UISprite m_class;		// 등급 및 방어구 부위 스프라이트
	UISprite m_classBg;

    UITexture m_image;		// 아이템 이미지

	UISprite m_question;		// ? 미감정 스프라이트

	UILabel m_level;			// 레벨
	UILabel m_count;			// 개수
	UISprite m_new;			// new 감정 스프라이트
	
	UISprite m_fence;		// 잠금 스프라이트

    UISprite m_selected;     // 선택

	GameObject m_disable;

    /// <summary>
    /// Must run once before any other method, because every field is filled here; it also hides the
    /// overlays so that a fresh clone shows none of them.
    /// </summary>
    public bool Init()
    {
		m_disable = KUtil.FindGameObjectByName(gameObject, "disable");
		m_class = KUtil.FindComponentByName<UISprite>(gameObject, "class_bg");
		m_classBg = KUtil.FindComponentByName<UISprite>(gameObject, "class_back");

		m_image = KUtil.FindComponentByName<UITexture>(gameObject, "img");

		m_question = KUtil.FindComponentByName<UISprite>(gameObject, "question");

		m_level = KUtil.FindComponentByName<UILabel>(gameObject, "level");
		m_count = KUtil.FindComponentByName<UILabel>(gameObject, "count");
		m_new = KUtil.FindComponentByName<UISprite>(gameObject, "new");
		m_fence = KUtil.FindComponentByName<UISprite>(gameObject, "fence");

        m_selected = KUtil.FindComponentByName<UISprite>(gameObject, "selected");

		m_disable.SetActive( false );
		m_count.gameObject.SetActive( false );
		m_new.gameObject.SetActive( false );
		m_question.gameObject.SetActive( false );
		m_fence.gameObject.SetActive( false );
        m_selected.gameObject.SetActive(false);

        return true;
    }

    public bool IsSelected()
    {
        // Selection state is held only by the visibility of the selected sprite, which
        // SetActiveSelected sets and this reads back.
        return m_selected.gameObject.activeSelf;
    }

	public void SetDisable( bool disable)
	{
		m_disable.SetActive( disable );
	}

	public bool IsBlock()
	{
		// Reports the same disable overlay that SetDisable toggles.
		return m_disable.activeSelf;
	}

	public void SetActiveSelected( bool active )
	{
        m_selected.gameObject.SetActive(active);
	}

    public void SetItem(KItem item)
    {
        m_item = item;

        // The identified branch below reads loaditem without a null check, while the stack-count
        // step does check it.
        KItemData loaditem = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);

		// 등급 및 방어구 부위 스프라이트
		string strClassBgName;
		string strClassName;
		KItem.GetSpriteNameByClass(m_item.m_class, out strClassBgName, out strClassName );
		m_class.spriteName = strClassName;
		m_classBg.spriteName = strClassBgName;

        // 미감정 처리
		if ( !item.m_identify)
		{
            // Unidentified items show the icon of their drop type instead of the item's own image,
            // and hide the level and new marks.
            KDropItemData dropItem = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(m_item.m_type);
            m_image.mainTexture = Resources.Load("texture/icon/" + dropItem.m_imageName) as Texture;
			m_question.gameObject.SetActive( true );
			m_level.gameObject.SetActive( false );
			m_new.gameObject.SetActive( false );
        }
        else
        {
            m_image.mainTexture = Resources.Load("texture/icon/" + loaditem.m_image) as Texture;
			m_question.gameObject.SetActive( false );
			m_level.gameObject.SetActive( false );

            // Consumables never show the new mark or a level; other identified items show both,
            // with the level as Lv plus the number.
            if ( item.m_type == eITEM_TYPE.CONSUMABLE)
            {
			    m_new.gameObject.SetActive( false );
            }
            else
            {
                m_new.gameObject.SetActive( KMonoSingletonGeneratable<KIOSystem>.Instance.IsNewItem(item.m_ID) );
				m_level.text = KString.Format("Lv{0}", item.m_level );

                m_level.gameObject.SetActive(true);
            }
		}

        // 개수 처리
		if ( loaditem != null && loaditem.m_maxStackCount > 1 )
		{
            // Stackable items trade the level label for a count, e.g. a max stack of 99 with a
            // count of 5 shows 5 and no level.
            m_level.gameObject.SetActive(false);
            m_count.gameObject.SetActive(true);
			m_count.text = m_item.m_count.ToString();
        }
        else
        {
			m_count.gameObject.SetActive( false );
        }

		m_fence.gameObject.SetActive( false );
    }
}
