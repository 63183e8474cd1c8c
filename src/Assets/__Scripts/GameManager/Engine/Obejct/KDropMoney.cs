using UnityEngine;

//! 바닥에 떨어진 골드. 캐릭터가 부르면 (KActorManager.FindPossiblePickupMoney) 날아가 층에서 얻은 골드가 된다.
public class KDropMoney : KDropItem {
	public int m_money;

	protected override bool Pickup(){
		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		champInfo.m_getGold += m_money;
		champInfo.PickupGold( m_money );
		return true;
	}
}
