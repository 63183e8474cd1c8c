using UnityEngine;

//! KAdsManager 광고 재생: 광고를 끝까지 보면 작업의 콜백을 실행한다.
public class KAdsManager : KMonoSingletonGeneratable<KAdsManager>
{
    public bool Init()
    {
        return true;
    }

    public void ShowAD(KTask task)
    {
        AdService.Show(task.DoCallback);
    }
}
