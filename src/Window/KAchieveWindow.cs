/*
 * Fills a scrolling grid with one cell per achievement, with completed ones listed first, and
 * sends a reward request when an enabled cell's button is clicked. UpdateWindow rebuilds the grid
 * from scratch out of the achievement manager's list. Each entry's target and reward data are
 * looked up by its type and received count. Each cell's button is named after the achievement
 * type, so OnClickReward can parse the type back from the clicked object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class KAchieveWindow : KWindow
{
    UIGrid m_grid;
    UIScrollView m_scrollView;

    public override bool Init()
    {
        base.Init();

        m_grid = KUtil.FindComponentByName<UIGrid>( gameObject, "grid" );
        m_scrollView = KUtil.FindComponentByName<UIScrollView>( gameObject, "scroll view" );

        return true;
    }

    public override void UpdateWindow()
    {
        UpdateAchieveList();
    }

    public void UpdateAchieveList()
    {
        NGUITools.DestroyChildren( m_grid.transform );
        
        List<TypeDefine.W2AchievementInfo> removeList = new List<TypeDefine.W2AchievementInfo>();
        
        // Building a new list lets the reordering below leave the manager's list untouched.
        List<TypeDefine.W2AchievementInfo> all = new List<TypeDefine.W2AchievementInfo>( KMonoSingletonGeneratable<KAchievementManager>.Instance.Achievements.ToArray() );
        for (int i = 0; i < all.Count; i++)
        {
            var info = all[ i ];           
            var achieve = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData( (eACHIEVEMENT_TYPE)info.m_achievementType, info.m_receivedCount );
            if (achieve == null)
                continue;

            int current = info.m_currentCount;
            int max = achieve.m_tagetCount;            
            float per = (float)(current) / (float)(max);

            // Entries below their target are collected; entries with no data are never collected
            // and keep their place.
            if (per < 1.0f)
            {
                removeList.Add( info );
            }
        }
        
        // Removing and then re-adding the unfinished entries moves them to the end in their
        // original order, e.g. [A done, B 3/5, C done] becomes [A, C, B].
        for (int i = 0; i < removeList.Count; i++)
        {
            var info = removeList[ i ];
            all.Remove( info );
        }

        for (int i = 0; i < removeList.Count; i++)
        {
            var info = removeList[ i ];
            all.Add( info );
        }

        for (int i = 0; i < all.Count; i++)
        {
            var info = all[ i ];
            AddAchievementInfo( info );
        }

        m_grid.Reposition();
    }

    void AddAchievementInfo(TypeDefine.W2AchievementInfo info)
    {
        var scoreData = KMonoSingletonGeneratable<KDataManager>.Instance.GetAchievementData( (eACHIEVEMENT_TYPE)info.m_achievementType, info.m_receivedCount );

        // Entries with no achievement data get no cell.
        if (scoreData == null)
            return;

        var item = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData( scoreData.m_rewardItemIndex );
        var go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "gui/cell_achieve" );
        var desc = KUtil.FindComponentByName<UILabel>( go, "desc" );
        var image = KUtil.FindComponentByName<UITexture>( go, "reward_img" );
        var count = KUtil.FindComponentByName<UILabel>( go, "reward_count" );

        desc.text = scoreData.m_description;
        image.mainTexture = Resources.Load( KString.Format( "texture/icon/{0}", item.m_image ) ) as Texture;
        count.text = scoreData.m_rewardItemCount.ToString();

        var btn = go.GetComponentInChildren<UIButton>();
        // The type number becomes the button name and is parsed back to an int in OnClickReward.
        btn.name = info.m_achievementType.ToString();
        btn.GetComponent<UIDragScrollView>().scrollView = m_scrollView;

        var attainment = KUtil.FindComponentByName<UISlider>( go, "attainment" );
        var per = KUtil.FindComponentByName<UILabel>( go, "per" );

        var current = info.m_currentCount;
        var max = scoreData.m_tagetCount;
        per.text = KString.Format( "{0} / {1}", current, max );

        float percent = (float)(current)/(float)(max);
        attainment.value = percent;
        // Only a reached target enables the button and wires the click; the slider takes the raw
        // ratio, e.g. 3 / 5 shows 0.6 and leaves the button disabled.
        if (percent >= 1.0f)
        {
            percent = 1.0f;
            btn.isEnabled = true;
            UIEventListener.Get( btn.gameObject ).onClick = OnClickReward;
        }
        else
        {
            btn.isEnabled = false;
        }        

        KUtil.AttachNodeIdentity( m_grid.gameObject, go );
    }

    void OnClickReward(GameObject go)
    {        
        int index = System.Int32.Parse(go.name);
        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ACHIEVE( index );
        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_identify" );
    }
}
