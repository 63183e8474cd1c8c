/*
 * Fills a grid with one cell per gamble entry from KDataManager, and sends a purchase request when
 * the player can afford the clicked entry. When the result arrives, PlayEnchantResultFx blocks UI
 * input and plays the enchant and then the success spine animation, with sounds driven by spine
 * events. After that it unblocks input, refreshes the lobby's goods and opens the won item in the
 * item window. The item ID waits in m_resultItemID from the network call until the animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 뽑기 창: SHOPRANDOMITEM 테이블의 상품으로 무작위 아이템을 산다(REQ_GAMBLE).
// 결과 연출은 KForgeWindow와 같은 강화 스파인(enchant_fx)을 쓰고, 끝나면 얻은 아이템을 보여준다.
public class KGambleWindow : KWindow
{
    UIGrid m_grid;

    GameObject m_goEnchantFx;
    Spine.Unity.SkeletonAnimation m_spine;

    ulong m_resultItemID;

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>(gameObject, "grid");

        m_goEnchantFx = KUtil.FindGameObjectByName(gameObject, "enchant_fx");
        m_spine = KUtil.FindComponentByName<Spine.Unity.SkeletonAnimation>(m_goEnchantFx, "enchant_spine");
        // Subscribed once in Init, and the same handler serves both animations.
        m_spine.state.Event += OnEnchantSound;

        // Clearing track 0 and applying a zero-time update leaves the skeleton with no animation
        // before the effect object is hidden.
        m_spine.AnimationState.ClearTrack(0);
        m_spine.AnimationState.Update(0f);
        m_goEnchantFx.SetActive(false);

        UpdateGambleList();
        return true;
    }

    void UpdateGambleList()
    {
        // Old cells are destroyed first, so calling this again rebuilds the list instead of adding
        // duplicates.
        NGUITools.DestroyChildren(m_grid.transform);

        List<KGambleData> datas = KMonoSingletonGeneratable<KDataManager>.Instance.m_gambleDatas;
        for (int i = 0; i < datas.Count; ++i)
        {
            KGambleData data = datas[i];

            GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("gui/cell_gamble");
            KUtil.AttachNodeIdentity(m_grid.gameObject, go);

            UITexture image = KUtil.FindComponentByName<UITexture>(go, "img");
            image.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", data.m_imageName)) as Texture;

            UILabel desc = KUtil.FindComponentByName<UILabel>(go, "desc");
            desc.text = data.m_desc;

            UIButton btn = KUtil.FindComponentByName<UIButton>(go, "btn");
            UITexture priceImg = KUtil.FindComponentByName<UITexture>(btn.gameObject, "price_img");
            UILabel priceCount = KUtil.FindComponentByName<UILabel>(btn.gameObject, "price_count");

            // Any price type other than DIAMOND gets the gold icon.
            string priceImage = (ePRICE_TYPE.DIAMOND == data.m_priceType) ? "item_icon_diamond" : "item_icon_gold";
            priceImg.mainTexture = Resources.Load(KString.Format("texture/icon/{0}", priceImage)) as Texture;
            priceCount.text = KString.FormatSubstring("{0:N}", ".", data.m_price);

            // The button is named after the entry's index. OnClickGamble parses that name back to
            // find the entry, so renaming the button breaks the lookup.
            btn.name = data.m_index.ToString();
            UIEventListener.Get(btn.gameObject).onClick = OnClickGamble;
        }

        // Lays out the cells once all of them are attached.
        m_grid.Reposition();
    }

    void OnClickGamble(GameObject go)
    {
        KGambleData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetGambleData(int.Parse(go.name));
        KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;

        // The checks run in a fixed order: warehouse space, then diamonds, then gold. Only the
        // first failure is reported, and a price type other than DIAMOND or GOLD passes both
        // currency checks.
        if (user.IsFullWarehouse())
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "창고가 가득 찼습니다.", null, null, false);
            return;
        }

        if (ePRICE_TYPE.DIAMOND == data.m_priceType && user.m_diamond < data.m_price)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "다이아가 부족합니다.", null, null, false);
            return;
        }

        if (ePRICE_TYPE.GOLD == data.m_priceType && user.m_gold < data.m_price)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "골드가 부족합니다.", null, null, false);
            return;
        }

        // The click sound plays only when the request is actually sent.
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_menu_click_0001");
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_GAMBLE(data.m_index);
    }

    // LowHostNet.RPC_HS2C_GAMBLE_ITEM: 뽑은 아이템
    public void PlayEnchantResultFx(ulong itemID)
    {
        // Kept because the item is shown after the animation, not when the result arrives.
        m_resultItemID = itemID;

        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(true);
        StartCoroutine("CoGambleFx");
    }

    IEnumerator CoGambleFx()
    {
        m_goEnchantFx.SetActive(true);

        m_spine.AnimationState.ClearTrack(0);
        // Update(0f) right after SetAnimation applies the first frame at once. The wait then holds
        // until this non-looping track completes, and only then does success play.
        Spine.TrackEntry trackEntry = m_spine.AnimationState.SetAnimation(0, "enchant", false);
        m_spine.AnimationState.Update(0f);
        yield return new Spine.Unity.WaitForSpineAnimationComplete(trackEntry);

        m_spine.AnimationState.ClearTrack(0);
        trackEntry = m_spine.AnimationState.SetAnimation(0, "success", false);
        m_spine.AnimationState.Update(0f);
        yield return new Spine.Unity.WaitForSpineAnimationComplete(trackEntry);

        m_goEnchantFx.SetActive(false);

        KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
        KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();

        // 얻은 아이템을 아이템 창으로 보여준다 (판매하면 LowHostNet이 아이템 창을 닫는다).
        KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = m_resultItemID;
        // The won item becomes the shared selected item, and the item window opens only if KMy can
        // resolve it.
        if (null != KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem())
        {
            KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
            KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem();
        }
    }

    void OnEnchantSound(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        // Only the kwang and success events make sound. Success plays the hammer sound together
        // with the success sound, and other events are ignored.
        if (e.Data.Name == "kwang")
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
        }
        else if (e.Data.Name == "success")
        {
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_enchant_hammer_001");
            KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enchant_success");
        }
    }
}
