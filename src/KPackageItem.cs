/*
 * Binds one shop package entry to its UI. Init finds the child texture, button and price label by
 * name, loads the banner image from Resources and formats the price. A button click then sends a
 * purchase request, but only for cash-priced packages; every other price type does nothing.
 */
using UnityEngine;

public class KPackageItem : MonoBehaviour 
{
	KPackageData m_data;
	UITexture m_image;
	UIButton m_button;
	UILabel m_priceCount;

	public void Init( KPackageData data )
	{
		m_data = data;
		m_image = KUtil.FindComponentByName<UITexture>( this.gameObject, "tex" );
		m_button = KUtil.FindComponentByName<UIButton>( this.gameObject, "btn" );
		m_priceCount = KUtil.FindComponentByName<UILabel>( m_button.gameObject, "price_count" );

		UIEventListener.Get( m_button.gameObject ).onClick = OnClickButton;
		m_image.mainTexture = Resources.Load( KString.Format("texture/banner/{0}", m_data.m_imageName) ) as Texture;
		m_priceCount.text = KString.FormatSubstring("￦{0:N}", ".", m_data.m_price);
	}

	void OnClickButton( GameObject go )
	{
		switch( (ePRICE_TYPE)m_data.m_priceType )
		{
		case ePRICE_TYPE.AD:
			break;

		case ePRICE_TYPE.CASH:
			KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_PACKAGE( (int)m_data.m_index );
			break;

		case ePRICE_TYPE.DIAMOND:
			break;

		case ePRICE_TYPE.GOLD:
			break;
		}
	}
}
