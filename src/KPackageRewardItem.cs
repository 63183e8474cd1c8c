/*
 * Drives one cell of the package reward list. Init fills in up to two reward icons with counts, a
 * title built from the reward condition, and a claim button. The button's label and enabled state
 * come from the player's package status. Package indexes 1–4 are level rewards, 5–6 are
 * floor-clear rewards and 7 is attendance. The click handler is attached only when the reward is
 * claimable, and OnClickButton then sends the claim to the server.
 */
using UnityEngine;


// 패키지 리워드 아이템
public class KPackageRewardItem : MonoBehaviour
{
    /// <summary>
    /// Reward row shown by this cell; OnClickButton reads its package index and reward index.
    /// </summary>
    KPackageRewardData m_data;

    UILabel m_title;
    UIButton m_button;
    UILabel m_btnName;

    GameObject m_goBonus1;
    GameObject m_goBonus2;

    public KPackageRewardItem() 
    {
    }

    public void Init(KPackageRewardData data)
    {
        m_data = data;

        // 보상
        m_goBonus1 = KUtil.FindGameObjectByName(gameObject, "bonus1");
        m_goBonus2 = KUtil.FindGameObjectByName(gameObject, "bonus2");

        // The first reward entry is always shown, so the row needs at least one item index and one
        // count.
        KItemData itemData = KDataManager.Instance.GetItemData(data.m_itemIndexs[0]);

        UITexture itemImg = KUtil.FindComponentByName<UITexture>(m_goBonus1, "bonus_img");
        itemImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;

        UILabel itemCount = KUtil.FindComponentByName<UILabel>(m_goBonus1, "bonus_count");
        itemCount.text = KString.Format("x {0}", m_data.m_itemCounts[0]);

        // A second entry fills bonus2; with only one entry that slot is hidden.
        if (m_data.m_itemIndexs.Count > 1)
        {
            itemData = KDataManager.Instance.GetItemData(data.m_itemIndexs[1]);

            itemImg = KUtil.FindComponentByName<UITexture>(m_goBonus2, "bonus_img");
            itemImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;

            itemCount = KUtil.FindComponentByName<UILabel>(m_goBonus2, "bonus_count");
            itemCount.text = KString.Format("x {0}", m_data.m_itemCounts[1]);
        }
        else
        {
            m_goBonus2.SetActive(false);
        }

        m_title = KUtil.FindComponentByName<UILabel>(gameObject, "title");
        m_button = KUtil.FindComponentByName<UIButton>(gameObject, "btn");
        m_btnName = m_button.gameObject.GetComponentInChildren<UILabel>();

        // The title depends on the package range: the required level, the required floor, or a
        // fixed attendance text.
        if (m_data.m_packageIdx >= 1 && m_data.m_packageIdx <= 4)
        {
            m_title.text = KString.Format("{0}Lv 달성", m_data.m_condition1);
        }
        else if (m_data.m_packageIdx >= 5 && m_data.m_packageIdx <= 6)
        {
            m_title.text = KString.Format("{0}층 클리어", m_data.m_condition1);
        }
        else if (m_data.m_packageIdx == 7)
        {
            m_title.text = KString.Format("출석", m_data.m_condition1);
        }

        KPackageInfo p = KPackageManager.Instance.GetPackageStatusInfo(m_data.m_packageIdx);
        // With no status record for the package, the button is hidden and nothing can be claimed.
        if (p == null)
        {
            m_button.gameObject.SetActive(false);
            return;
        }

        if (m_data.m_packageIdx >= 1 && m_data.m_packageIdx <= 4)
        {
            // 이미 받은 보상
            if (p.m_receivedIdx >= m_data.m_index)
            {
                m_btnName.text = "수령완료";
                m_button.isEnabled = false;
            }
            // 보상을 받을수 있는 조건
            else if (m_data.m_condition1 <= KMy.Instance.ChampInfo.m_level)
            {
                m_btnName.text = "수령";
                UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;
                m_button.isEnabled = true;
            }
            // 보상을 받을수 없는 조건
            else
            {
                m_btnName.text = "수령";
                m_button.isEnabled = false;
            }
        }
        else if (m_data.m_packageIdx >= 5 && m_data.m_packageIdx <= 6)
        {
            // 이미 받은 보상
            if (p.m_receivedIdx >= m_data.m_index)
            {
                m_btnName.text = "수령완료";
                m_button.isEnabled = false;
            }
            // 보상을 받을수 있는 조건
            else if (m_data.m_condition1 <= KMy.Instance.ChampInfo.m_clearFloorNumber)
            {
                m_btnName.text = "수령";
                UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;
                m_button.isEnabled = true;
            }
            // 보상을 받을수 없는 조건
            else
            {
                m_btnName.text = "수령";
                m_button.isEnabled = false;
            }
        }
        else if (m_data.m_packageIdx == 7) // m_packageIdx == 7 is attendance   
        {
            // 이미 받은 보상
            if (p.m_receivedIdx >= m_data.m_index)
            {
                m_btnName.text = "수령완료";
                m_button.isEnabled = false;
            }
            // 보상을 받을수 있는 조건 // 보상,접속일, 받은날짜 확인,보상받은날짜의 날짜다를때
            else if(System.DateTime.Parse(p.m_receivedDateTime.ToString()).Date < System.DateTime.Now.Date && p.m_receivedIdx+1 == m_data.m_index)
            {
                m_btnName.text = "수령";
                UIEventListener.Get(m_button.gameObject).onClick = OnClickButton;
                m_button.isEnabled = true;
            }
            // 보상을 받을수 없는 조건
            else
            {
                m_btnName.text = "수령";
                m_button.isEnabled = false;
            }
        }
    }

    private void OnClickButton(GameObject go)
    {
        // The status is looked up again at click time to get the record ID sent with the request.
        KPackageInfo p = KPackageManager.Instance.GetPackageStatusInfo(m_data.m_packageIdx);
        if (p == null)
            return;

        KNetwork.Instance.REQ_PACKAGE_REWARD(p.m_ID, m_data.m_packageIdx, m_data.m_index);
    }
}
