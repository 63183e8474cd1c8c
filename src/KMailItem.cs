/*
 * Fills one mail row from a KMail. Init finds the row's widgets by name, shows the title, sender
 * and time limit and the first attachment, and hooks the button so that a click asks the server to
 * receive this mail by its id.
 */
using UnityEngine;
using TypeDefine;

// 우편함(KMailWindow)의 우편 한 줄: 제목, 보낸 이, 기한, 첨부(아이템 또는 용병), 받기 버튼
public class KMailItem : MonoBehaviour
{
	KMail		m_mail;

	UILabel		m_labTitle;
	UILabel		m_labSender;
	UILabel		m_labTime;
	UITexture	m_texItem;
	UILabel		m_labItemCount;
	UIButton	m_btnReceive;

	public void Init(KMail mail)
	{
		m_mail = mail;

		m_labTitle		= KUtil.FindComponentByName<UILabel>(gameObject, "title");
		m_labSender		= KUtil.FindComponentByName<UILabel>(gameObject, "sender");
		m_labTime		= KUtil.FindComponentByName<UILabel>(gameObject, "time");
		m_texItem		= KUtil.FindComponentByName<UITexture>(gameObject, "item_img");
		m_labItemCount	= KUtil.FindComponentByName<UILabel>(gameObject, "item_count");
		m_btnReceive	= KUtil.FindComponentByName<UIButton>(gameObject, "btn");

		UIEventListener.Get(m_btnReceive.gameObject).onClick = OnClickReceive;

		m_labTitle.text = m_mail.m_mailInfo.m_title;
		m_labSender.text = m_mail.m_mailInfo.m_sender;
		m_labTime.text = m_mail.m_mailInfo.m_limiteTime;

		// Only the first attachment is shown, and an item wins over a mercenary, so a mail with
		// both shows the item.
		if (m_mail.m_items.Count > 0)
		{
			W2SimpleItem item = m_mail.m_items[0].m_item;
			string imageName = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemImageName((int)item.m_itemIndex, (eITEM_TYPE)item.m_itemType);
			m_texItem.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", imageName)) as Texture;
			m_labItemCount.text = KString.Format("x {0}", item.m_itemCount);
		}
		else if (m_mail.m_mercenarys.Count > 0)
		{
			KUnitData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryData((int)m_mail.m_mercenarys[0].m_unitIndex);
			// A mercenary gets no icon here; the count label shows its name instead.
			m_texItem.gameObject.SetActive(false);
			m_labItemCount.text = unitData.m_name;
		}
		else
		{
			m_texItem.gameObject.SetActive(false);
			m_labItemCount.text = string.Empty;
		}
	}

	void OnClickReceive(GameObject go)
	{
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
		// Init must have run first, because m_mail is set there; the click only sends the request
		// and changes nothing in the row.
		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_RECEIVE_MAIL(m_mail.m_mailInfo.m_mailId);
	}
}
