using UnityEngine;

//! 용병: 펫의 옛 이름. KActorManager.CreateMerenary 가 펫과 똑같이 만든다.
public class KMercenary : KPet
{
}
