using UnityEngine;

//! 바닥에 떨어진 골드. 캐릭터가 부르면 (KActorManager.FindPossiblePickupMoney) 날아가 층에서 얻은 골드가 된다.
public class KDropMoney : KDropItem {
	public int m_money;

	protected override bool Pickup(){
		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		int carried = champInfo.m_pickupGold;
		champInfo.PickupGold( m_money );
		champInfo.m_getGold += champInfo.m_pickupGold - carried;	// 가방에 담을 수 있는 골드(MaxSupplyGold)를 넘는 만큼은 못 챙긴다
		return true;
	}
}
