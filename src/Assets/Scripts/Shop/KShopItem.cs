/*
 * Binds one shop entry to its UI row. Init finds the child widgets by name, fills the icon, title
 * and description from KShopData, and lays out the price area by price type. A button click then
 * branches on the same price type to start an ad, a cash purchase, or a diamond or gold purchase
 * after a local balance check.
 */
using UnityEngine;

public class KShopItem : MonoBehaviour
{
	KShopData m_data;
	UITexture m_image;
	UILabel m_title;
	UILabel m_description;
	UIButton m_button;

	UITexture m_priceImg;
	UILabel m_priceCount;

	UILabel m_text;

	public void Init( KShopData data )
	{
		m_data = data;

		m_image = KUtil.FindComponentByName<UITexture>( this.gameObject, "img" );
		m_title = KUtil.FindComponentByName<UILabel>( this.gameObject, "title" );
		m_description = KUtil.FindComponentByName<UILabel>( this.gameObject, "desc" );
		m_button = KUtil.FindComponentByName<UIButton>( this.gameObject, "btn" );

		// The price widgets are looked up under the button, so the button must be found first and
		// the prefab must nest them there.
		m_priceImg = KUtil.FindComponentByName<UITexture>( m_button.gameObject, "price_img" );
		m_priceCount = KUtil.FindComponentByName<UILabel>( m_button.gameObject, "price_count" );
		m_priceCount.maxLineCount = 1;
		m_text = KUtil.FindComponentByName<UILabel>( m_button.gameObject, "text" );
		m_text.maxLineCount = 1;
		m_text.fontSize = 24;

		UIEventListener.Get( m_button.gameObject ).onClick = OnClickButton;

		m_image.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", m_data.m_imageName ) ) as Texture; 
		m_title.text = m_data.m_name;

		if( m_data.m_bonusItemCount > 0 )
		{
			// m_description is a format string that takes the item count as {0}; when there is a
			// bonus, the bonus count text is appended straight after it.
			m_description.text = KString.Format( m_data.m_description, m_data.m_itemCount );
			m_description.text += KString.Format( "보너스 {0}개", m_data.m_bonusItemCount );
		}
		else
			m_description.text = KString.Format( m_data.m_description, m_data.m_itemCount );

		switch( (ePRICE_TYPE)m_data.m_priceType )
		{
			// Ad rows show the video icon and a fixed label in the price count; m_text is not
			// touched here.
			case ePRICE_TYPE.AD:
				m_priceImg.gameObject.SetActive( true );
				m_priceCount.gameObject.SetActive( true );
				m_priceImg.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", "item_icon_video" ) ) as Texture;
				m_priceCount.text = "광고 보기";
				break;
			case ePRICE_TYPE.CASH:
				m_priceImg.gameObject.SetActive( false );
				m_priceCount.gameObject.SetActive( false );
				m_text.gameObject.SetActive( true );
				// Cash rows hide the icon and count and show the price in m_text with a won sign.
				m_text.text = KString.Format( "￦ {0}", KString.FormatSubstring( "{0:N}", ".", m_data.m_priceCount ) );
				break;
			case ePRICE_TYPE.DIAMOND:
				m_priceImg.gameObject.SetActive( true );
				m_priceCount.gameObject.SetActive( true );
				m_text.gameObject.SetActive( false );
				m_priceImg.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", "item_icon_diamond" ) ) as Texture;
				m_priceCount.text = KString.FormatSubstring( "{0:N}", ".", m_data.m_priceCount );
				break;
			case ePRICE_TYPE.GOLD:
				m_priceImg.gameObject.SetActive( true );
				m_priceCount.gameObject.SetActive( true );
				m_text.gameObject.SetActive( false );
				m_priceImg.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", "item_icon_gold" ) ) as Texture;
				m_priceCount.text = KString.FormatSubstring( "{0:N}", ".", m_data.m_priceCount );
				break;
		}
	}

	void OnClickButton( GameObject go )
	{
		switch( (ePRICE_TYPE)m_data.m_priceType )
		{
			case ePRICE_TYPE.AD:
				// The server is told first that an ad is starting; REQ_END_AD for this entry is
				// sent from the ad task's callback.
				KNetwork.Instance.SND_BEGIN_AD();

				KAdsManager.Instance.ShowAD( new KTask{
					DoCallback = () => {
						KNetwork.Instance.REQ_END_AD( m_data.m_index );
					}});
				break;

			case ePRICE_TYPE.CASH:
				KNetwork.Instance.REQ_BUY( m_data.m_index );
				break;

			case ePRICE_TYPE.DIAMOND:
				// If the local balance is short, an OK notice is shown and no request is sent.
				if( KMy.Instance.User.m_diamond >= m_data.m_priceCount )
				{
					KNetwork.Instance.REQ_BUY( m_data.m_index );
				}
				else
				{
					KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "다이아가 부족합니다.", null, null, false );
				}
				break;
			case ePRICE_TYPE.GOLD:
				if( KMy.Instance.User.m_gold >= m_data.m_priceCount )
				{
					KNetwork.Instance.REQ_BUY( m_data.m_index );
				}
				else
				{
					KGUI.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "골드가 부족합니다.", null, null, false );
				}
				break;
		}
	}
}
