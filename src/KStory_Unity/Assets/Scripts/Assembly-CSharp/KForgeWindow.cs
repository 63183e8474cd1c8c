/*
 * Shows a forge (enchant) window for one selected item, with its current stats, set bonuses and a
 * preview of its core ability after enchanting. Init finds the UI children, hooks the Spine
 * effect's events and buttons, then loads the selected item from the user's inventory or, failing
 * that, the champion's equipment. SetItemInfo stores the item in m_item, and UpdateItemInfo, which
 * UpdateWindow also reaches, redraws from it. PlayEnchantResultFx blocks UI input and runs a
 * coroutine chain: the shared enchant animation, then a success or fail animation. At the end of
 * the chain it hides the effect, unblocks input and refreshes this and other windows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using UnityEngine;


public class KForgeWindow : KWindow
{
    const float RTT_POSITION_X = -3000;
    const float RTT_POSITION_Y = 0.8f;
    const float RTT_POSITION_Z = -4;

    /// <summary>
    /// Root of the item panel, with "current" and "after" halves holding the present item and its
    /// enchanted preview.
    /// </summary>
    GameObject m_goItemInfo;
    GameObject m_goCurrent;
    GameObject m_goAfter;

    UILabel m_title;
    UILabel m_name;
    UITexture m_image;
    UISprite m_grade;
    UILabel m_coreAbility;
    UILabel m_options;
    UILabel m_level;

    UILabel m_labAfterCoreAbility;
    UILabel m_labAfterLevel;

    UIButton m_btnNormal;
    UIButton m_btnSpecial;

    UILabel m_labNormalRequireCount;
    UILabel m_labNormalPriceCount;
    UILabel m_labSpecialRequireCount;
    UILabel m_labSpecialPriceCount;
    UILabel m_labNormalChance;
    UILabel m_labSpecialChance;

    /// <summary>
    /// Item being shown; null until SetItemInfo receives a non-null item, and UpdateItemInfo
    /// assumes it is set.
    /// </summary>
    KItem m_item;

    GameObject m_goEnchantFx;
    Spine.Unity.SkeletonAnimation m_spine;

    public override bool Init()
    {
        base.Init();

        m_goItemInfo = KUtil.FindGameObjectByName(gameObject, "item_info");
        m_goCurrent = KUtil.FindGameObjectByName(m_goItemInfo, "current");
        m_goAfter = KUtil.FindGameObjectByName(m_goItemInfo, "after");

        m_title = KUtil.FindComponentByName<UILabel>(m_goCurrent, "title");
        m_name = KUtil.FindComponentByName<UILabel>(m_goCurrent, "name");
        m_image = KUtil.FindComponentByName<UITexture>(m_goCurrent, "item_img");
        m_grade = KUtil.FindComponentByName<UISprite>(m_goCurrent, "img_bg");
        m_coreAbility = KUtil.FindComponentByName<UILabel>(m_goCurrent, "base_desc");
        m_options = KUtil.FindComponentByName<UILabel>(m_goCurrent, "option_desc");
        m_level = KUtil.FindComponentByName<UILabel>(m_goCurrent, "item_level");

        m_labAfterCoreAbility = KUtil.FindComponentByName<UILabel>(m_goAfter, "base_desc");
        m_labAfterLevel = KUtil.FindComponentByName<UILabel>(m_goAfter, "item_level");

        m_options.color = Color.white;



        m_goEnchantFx = KUtil.FindGameObjectByName(gameObject, "enchant_fx");
        m_spine = KUtil.FindComponentByName<Spine.Unity.SkeletonAnimation>(m_goEnchantFx, "enchant_spine");
        // Spine animation events drive the hammer and result sounds in OnEnchantSound.
        m_spine.state.Event += OnEnchantSound;

        // Clearing track 0 and applying a zero-time update resets the skeleton's pose before the
        // effect object is hidden.
        m_spine.AnimationState.ClearTrack(0);
        m_spine.AnimationState.Update(0f);
        m_goEnchantFx.SetActive(false);


        GameObject goNormal = KUtil.FindGameObjectByName(m_goItemInfo, "normal");
        m_labNormalRequireCount = KUtil.FindComponentByName<UILabel>(goNormal, "require_count");
        m_labNormalPriceCount = KUtil.FindComponentByName<UILabel>(goNormal, "price_count");
        m_btnNormal = KUtil.FindComponentByName<UIButton>(goNormal, "btn");
        UIEventListener.Get(m_btnNormal.gameObject).onClick = OnClickNormal;
        // The chance text is the label inside the button itself.
        m_labNormalChance = KUtil.FindComponentByName<UILabel>(m_btnNormal.gameObject, "label");

        GameObject goSpecial = KUtil.FindGameObjectByName(m_goItemInfo, "special");
        m_labSpecialRequireCount = KUtil.FindComponentByName<UILabel>(goSpecial, "require_count");
        m_labSpecialPriceCount = KUtil.FindComponentByName<UILabel>(goSpecial, "price_count");
        m_btnSpecial = KUtil.FindComponentByName<UIButton>(goSpecial, "btn");
        UIEventListener.Get(m_btnSpecial.gameObject).onClick = OnClickSpecial;
        m_labSpecialChance = KUtil.FindComponentByName<UILabel>(m_btnSpecial.gameObject, "label");

        // The inventory is searched first and equipped items second; if neither has the selected
        // ID, SetItemInfo returns early and no item info is drawn.
        var item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
        if (item == null) {
            item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipItem(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
        }
        SetItemInfo(item);

        return true;
    }

    public override void UpdateWindow()
    {
        // Redraws from the stored item; before any item was set this does nothing, because
        // SetItemInfo ignores null.
        SetItemInfo(m_item);
    }

    public void SetItemInfo(KItem item)
    {
        if (item == null)
        {
            return;
        }

        m_goItemInfo.SetActive(true);
        m_item = item;

        UpdateItemInfo();
    }

    public void UpdateItemInfo()
    {
        Color c = KItem.GetItemColor(m_item.m_class);

        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(m_item.m_index);
        KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType(itemData.m_type);

        // An item with no options is drawn white and always named with the NORMAL class, whatever
        // its m_class is.
        if (m_item.m_options.Count == 0)
        {
            m_title.color = m_grade.color = m_name.color = Color.white;
            m_title.text = itemData.m_name;
            m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(eITEM_CLASS.NORMAL), dropItemData.m_name);
        }
        else
        {
            switch (m_item.m_class)
            {
                // A rare item's title joins the names of its first and last options; with a single
                // option that name appears twice.
                case eITEM_CLASS.RARE:
                    {
                        KOptionData topOptionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(m_item.m_options[0].m_index);
                        KOptionData bottomOptionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(m_item.m_options[m_item.m_options.Count - 1].m_index);
                        m_title.text = KString.Format("{0} {1}", topOptionData.m_name, bottomOptionData.m_name);
                        break;
                    }
                // For any class not listed here, the title keeps its previous text.
                case eITEM_CLASS.NORMAL:
                case eITEM_CLASS.LEGEND:
                case eITEM_CLASS.SET:
                    m_title.text = itemData.m_name;
                    break;
            }

            m_title.color = m_grade.color = m_name.color = c;
            m_name.text = KString.Format("{0} {1}", KItem.GetItemClassName(itemData.m_class), dropItemData.m_name);
        }

        // 템그림.
        m_image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", itemData.m_image)) as Texture;

        // 능력치, 옵션.
        m_coreAbility.text = m_item.GetDescription();
        m_options.text = m_item.GetOptionDescription();

        // 셋트.
        if (0 != itemData.m_setIndex)
        {
            KItemSetData itemSetVO = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemSetData(itemData.m_setIndex);
            m_options.text += KString.Format("\n [00FF56]{0}", itemSetVO.m_setName);

            // Counts equipped pieces of this set; it is consumed one unit per non-zero set option
            // below.
            int setCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipSetItemCount(itemData.m_setIndex, itemData.m_index);

            for (int i = 0; i < itemSetVO.m_setOptions.Length; ++i)
            {
                int setOption = itemSetVO.m_setOptions[i];
                // Zero entries are empty slots: they are skipped and do not use up setCount.
                if (0 == setOption)
                {
                    continue;
                }


                // Once the pieces run out, a gray color tag is appended with no closing tag, so
                // this line and all following set lines turn gray. Example: setCount 2 and options
                // [a,b,c] give a and b in full color and c in gray.
                if (setCount < 1)
                {
                    m_options.text += "[7F7F7F]";
                }

                --setCount;

                // The option at index i needs i+2 pieces, so index 0 is the two-piece bonus.
                int needSetCount = i + 2;

                m_options.text += KString.Format("\n ㆍ {0}세트 : ", needSetCount);

                KOptionData optionVO = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData(setOption);

                // Each comma-separated piece of the description is a format string filled with the
                // matching m_min value. The pieces are joined without separators, and m_min must
                // have at least as many entries as there are pieces.
                string[] strList = optionVO.m_description.Split(new char[] { ',' });

                for (int j = 0; j < strList.Length; ++j)
                {
                    m_options.text += KString.Format(strList[j], optionVO.m_min[j]);
                }
            }
        }


        // The preview is built on the object returned by ShallowCopy and re-initialized from the
        // item's data row; only its core-ability text is displayed.
        KItem afterItem = (KItem)m_item.ShallowCopy();
        afterItem.InitItem(itemData);
        m_labAfterCoreAbility.text = afterItem.GetDescription();
    }

    public void OnClickNormal(GameObject go)
    {
        // 강화.
    }

    public void OnClickSpecial(GameObject go)
    {
        // 고급강화.
    }

    /// <summary>
    /// Shared first stage of both result effects: shows the effect and plays "enchant" once,
    /// waiting until it completes.
    /// </summary>
    IEnumerator CoEnchantFx()
    {
        m_goEnchantFx.SetActive(true);

        m_spine.AnimationState.ClearTrack(0);
        Spine.TrackEntry trackEntry = m_spine.AnimationState.SetAnimation(0, "enchant", false);
        // A zero-time update applies the new animation's first frame at once, so the previous pose
        // is not shown for a frame.
        m_spine.AnimationState.Update(0f);
        yield return new Spine.Unity.WaitForSpineAnimationComplete(trackEntry);
    }

    IEnumerator CoEnchantSuccessFx()
    {
        // Started by name and yielded on, so the "success" animation begins only after "enchant"
        // has finished.
        yield return StartCoroutine("CoEnchantFx");

        m_spine.AnimationState.ClearTrack(0);
        Spine.TrackEntry trackEntry = m_spine.AnimationState.SetAnimation(0, "success", false);
        m_spine.AnimationState.Update(0f);
        yield return new Spine.Unity.WaitForSpineAnimationComplete(trackEntry);

        m_goEnchantFx.SetActive(false);

        // Undoes the input block set in PlayEnchantResultFx, only after both animations end.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);


        // After a success, this window and the lobby are refreshed, and the item window is
        // refreshed if it exists.
        UpdateWindow();
        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();

        if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.UpdateWindow();
        }
    }

    IEnumerator CoEnchantFailFx()
    {
        // Same sequence as the success path but with the "fail" animation; here only this window
        // and the lobby are refreshed.
        yield return StartCoroutine("CoEnchantFx");

        m_spine.AnimationState.ClearTrack(0);
        Spine.TrackEntry trackEntry = m_spine.AnimationState.SetAnimation(0, "fail", false);
        m_spine.AnimationState.Update(0f);
        yield return new Spine.Unity.WaitForSpineAnimationComplete(trackEntry);

        m_goEnchantFx.SetActive(false);

        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);


        UpdateWindow();
        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
    }

    public void PlayEnchantResultFx(bool success)
    {
        // Input stays blocked until the started coroutine reaches its end and unblocks it.
        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);

        if (success)
        {
            StartCoroutine("CoEnchantSuccessFx");
        }
        else
        {
            StartCoroutine("CoEnchantFailFx");
        }
    }

    /// <summary>
    /// Maps Spine event names to sounds: "kwang" plays the hammer only, while "success" and "fail"
    /// play the hammer plus their result sound; other names are ignored.
    /// </summary>
    void OnEnchantSound(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == "kwang")
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
        }
        else if (e.Data.Name == "success")
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_success");
        }
        else if (e.Data.Name == "fail")
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_fail");
        }
    }
}
