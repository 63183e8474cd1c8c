using UnityEngine;

// 성장 패키지 UI. GrowPackageType은 KPackageManager의 패키지 묶음 번호(packageIdx):
// 1~4 레벨 달성, 5~6 층 클리어, 7 출석 (KPackageRewardWindow의 탭), 8 용병 패키지.
public class KGrowPackageUI : MonoBehaviour
{
    public enum GrowPackageType
    {
        mertenary = 8,
    }
}
