//! 제작진 씬: 빈 씬(KNoneScene)과 같다. 제작진 글은 설정 창의 KCreditWindow 가 보여 준다.
public class KCreditScene : KNoneScene
{
}
