/*
 * Shows the current quest from the quest manager: its description with progress, the reward icon,
 * frame and count, and a reward button that appears once progress reaches the target. UpdateQuest
 * redraws everything, while UpdateQuestProgress redraws only the text. Both hide the whole window
 * when there is no data for the current quest index. Claiming checks inventory space for
 * non-consumable rewards, then sends the request to the server.
 */
using UnityEngine;

public class KQuestWindow : KWindow
{
    UILabel m_labDesc;
    UITexture m_texItemImg;
    UISprite m_sprItemBG;
    UISprite m_sprItemBack;
    UILabel m_labCount;
    UIButton m_btnReward;

    public KQuestWindow() 
    {
    }

    public override bool Init()
    {
        base.Init();

        m_labDesc = KUtil.FindComponentByName<UILabel>(gameObject, "lab_desc");
        m_texItemImg = KUtil.FindComponentByName<UITexture>(gameObject, "img");
        m_labCount = KUtil.FindComponentByName<UILabel>(gameObject, "count");
        m_btnReward = KUtil.FindComponentByName<UIButton>(gameObject, "btn");

        m_sprItemBG = KUtil.FindComponentByName<UISprite>(gameObject, "item");
        m_sprItemBack = KUtil.FindComponentByName<UISprite>(gameObject, "item_back");

        UIEventListener.Get(m_btnReward.gameObject).onClick = OnClickReward;

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateQuest();
    }

    public void UpdateQuestProgress()
    {
        KQuest quest = KDataManager.Instance.GetQuestData(KQuestManager.Instance.CurrentQuestIndex);
        if (quest == null)
        {
            gameObject.SetActive(false);
            return;
        }
        
        // The progress text uses CurrentQuestProgress, giving for example "(3/10)" under the
        // description.
        m_labDesc.text = KString.Format("{0}\n({1}/{2})", quest.m_description, KQuestManager.Instance.CurrentQuestProgress, quest.m_tagetCount);
    }


    public void UpdateQuest()
    {
        KQuest quest = KDataManager.Instance.GetQuestData(KQuestManager.Instance.CurrentQuestIndex);
        if (quest == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // 퀘스트 보상에 대한 icon 및 질문 설정
        KItemData itemData = KDataManager.Instance.GetItemData(quest.m_rewardItemIndex);

        // reward에대한 itemdata를 찾지 못하면 dropitemdata에서 찾는다
        if (itemData != null)
        {
            // The icon comes from item data when the reward index is found there. Otherwise it
            // comes from the drop item data for the quest's item type.
            m_texItemImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;
        }
        else
        {
            KDropItemData dropItemData = KDataManager.Instance.GetDropItemDataByType(quest.m_itemType);
            m_texItemImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", dropItemData.m_imageName)) as Texture;
        }

        // 아이템 frame and back
        string frm;
        string back;
        // The out parameters come back background first, then frame.
        KItem.GetSpriteNameByClass(quest.m_itemClass, out back, out frm);
        m_sprItemBG.spriteName = frm;
        m_sprItemBack.spriteName = back;

        // The text here shows CurrentQuestTempProgress, while the button check below uses
        // CurrentQuestProgress.
        m_labDesc.text = KString.Format("{0}\n({1}/{2})", quest.m_description, KQuestManager.Instance.CurrentQuestTempProgress, quest.m_tagetCount);
        m_labCount.text = quest.m_rewardItemCount.ToString();

        // The reward button shows only once progress reaches the target, for example 10 of 10.
        if (KQuestManager.Instance.CurrentQuestProgress >= quest.m_tagetCount)
            m_btnReward.gameObject.SetActive(true);
        else
            m_btnReward.gameObject.SetActive(false);
    }


    private void OnClickReward(GameObject go)
    {
        KQuest quest = KDataManager.Instance.GetQuestData(KQuestManager.Instance.CurrentQuestIndex);
        // Consumable rewards skip the slot check; any other type needs at least one free inventory
        // slot.
        if (quest.m_itemType != eITEM_TYPE.CONSUMABLE)
        {
            int remainItemSlot = KMy.Instance.User.GetRemainSlot();
            if (1 > remainItemSlot)
            {
                KGUI.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "보관함이 가득 차서 더이상 옮길 수 없습니다.");
                return;
            }
        }

        KNetwork.Instance.REQ_QUEST_REWARD(KQuestManager.Instance.CurrentQuestIndex);
    }
}
