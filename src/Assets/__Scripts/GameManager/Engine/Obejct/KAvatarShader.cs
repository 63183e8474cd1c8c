using UnityEngine;
using System.Collections;

//! 아바타(KAvatar.SHADER)의 색 효과: 등급 쉐이더, 실루엣, 피격 번쩍임, 피부색(얼음), 상태이상 색, 디졸브.
//! 그리는 것(렌더러)이 없으므로 디졸브가 걸리는 시간만 지킨다.
public class KAvatarShader {
	const float DISSOLVE_TIME = 1.0f;

	public void SetGradeShader(eSHADER_TYPE type){
	}

	public void SetActiveSilhouette(bool active){
	}

	public void ActiveLerpColor(Color color, float duration){
	}

	public void SetSkinColor(Color color, bool active){
	}

	public void AddMultiColor(Color color, float duration){
	}

	//! active 면 사라지고 아니면 나타난다 (DISSOLVE_TIME 동안)
	public IEnumerator CoActiveDissolve(bool active){
		float accumTime = 0.0f;
		while( accumTime < DISSOLVE_TIME ){
			accumTime += KTime.deltaTime;
			yield return null;
		}
	}
}
