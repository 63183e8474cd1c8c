using UnityEngine;

//! 캐릭터 창/스토리 창의 미리보기 인형: 캐릭터 모델(아바타)을 장비와 함께 보여줄 뿐 싸우지 않는다.
public class KMannequin : KActor {
}
