/*
 * Shows the champion's inventory one page at a time in a fixed set of slot widgets, along with the
 * picked-up gold. Left and right buttons step through the pages and wrap around between page 1 and
 * the last page. Init must run before UpdateWindow: it finds the slots named item_0 upward and
 * reads the page count from the champion info. UpdateWindow replays the scale tween and redraws
 * the current page.
 */
using UnityEngine;
using System.Collections.Generic;

public class KBagWindow : KWindow
{
    struct KThing
    {
        public UISprite m_imageBG;
        public UITexture m_image;
        public UILabel m_count;
    }

    UIButton m_btnL;
    UIButton m_btnR;
    UILabel m_bagNumber;
    UILabel m_gold;
    /// <summary>
    /// One entry per slot widget, indexed by slot position within a page.
    /// </summary>
    List<KThing> m_things = new List<KThing>();
    TweenScale m_ts;

    int m_page = 1;
    int m_maxPage = 1;

    public override bool Init()
    {
        base.Init();

        m_ts = gameObject.GetComponentInChildren<TweenScale>();

        m_bagNumber = KUtil.FindComponentByName<UILabel>( gameObject, "bag_number" );
        m_gold = KUtil.FindComponentByName<UILabel>( gameObject, "gold_count" );

        m_btnL = KUtil.FindComponentByName<UIButton>( gameObject, "btn_l" );
        m_btnR = KUtil.FindComponentByName<UIButton>( gameObject, "btn_r" );

        UIEventListener.Get( m_btnL.gameObject ).onClick = OnClickLeft;
        UIEventListener.Get( m_btnR.gameObject ).onClick = OnClickRight;

        for (int i = 0; i < DEFINE.BAG_SLOT_MAX_COUNT; i++)
        {
            KThing thing;
            thing.m_imageBG = KUtil.FindComponentByName<UISprite>( gameObject, KString.Format( "item_{0}", i ) );
            thing.m_image = KUtil.FindComponentByName<UITexture>( thing.m_imageBG.gameObject, "img" );
            thing.m_count = KUtil.FindComponentByName<UILabel>( thing.m_imageBG.gameObject, "count" );

            m_things.Add( thing );
        }

        m_page = 1;
        // The page count is read only here, so a later change to the bag count shows only after
        // Init runs again.
        m_maxPage = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_maxBagCount;        
        return true;
    }

    public override void UpdateWindow()
    {
        m_ts.ResetToBeginning();
        m_ts.enabled = true;

        UpdateBag();
    }

    public void OnClickLeft(GameObject go)
    {
        m_page--;

        // Going left from page 1 wraps to the last page; going right from the last page wraps to
        // page 1.
        if (m_page < 1)
        {
            m_page = m_maxPage;
        }

        UpdateBag();
    }

    public void OnClickRight(GameObject go)
    {
        m_page++;
        
        if (m_page > m_maxPage)
        {
            m_page = 1;
        }

        UpdateBag();
    }

    public void UpdateBag()
    {
        m_bagNumber.text = KString.Format( "{0} / {1}", m_page, m_maxPage );

        for (int i = 0; i < m_things.Count; i++)
        {
            // All slots are hidden first, so a partly filled page shows nothing left over from the
            // previous page.
            m_things[ i ].m_imageBG.gameObject.SetActive( false );
        }

        // With, say, 20 slots, page 2 starts at inventory index 20 and fills the slots from 0.
        int startIndex = (m_page - 1) * DEFINE.BAG_SLOT_MAX_COUNT;
        int showCount = DEFINE.BAG_SLOT_MAX_COUNT;
        for (int i = startIndex; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count; i++)
        {
            var item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[ i ];
            var thing = m_things[ i - startIndex ];
            thing.m_imageBG.gameObject.SetActive( true );

            var info = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByType( item.m_type );            
            thing.m_image.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", info.m_imageName ) ) as Texture;
            thing.m_imageBG.color = KItem.GetItemColor( item.m_class );

            // Only consumables show a stack count.
            if (item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                thing.m_count.gameObject.SetActive( true );
                thing.m_count.text = item.m_count.ToString();
            }
            else
            {
                thing.m_count.gameObject.SetActive( false );
            }

            showCount--;
            // Stops once every slot on the page is filled.
            if(showCount == 0)   break;
        }

        m_gold.text = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_pickupGold.ToString();
    }
}
