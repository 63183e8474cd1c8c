using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! 아바타(KAvatar.SHADER)의 색 효과: 등급 쉐이더, 실루엣, 피격 번쩍임, 피부색(얼음), 상태이상 색, 디졸브.
//! 그려지는 것은 없으므로 효과의 상태와 남은 시간만 기억한다.
public class KAvatarShader {
	const float DISSOLVE_TIME = 1.0f;

	public eSHADER_TYPE m_gradeShader = eSHADER_TYPE.NORMAL;
	public bool m_activeSilhouette = true;

	public Color m_lerpColor;
	public float m_lerpDuration;
	public float m_lerpTime;		// 번쩍임 남은 시간

	public Color m_skinColor = Color.white;
	public bool m_activeSkinColor;

	public List<KMultiColor> m_multiColors = new List<KMultiColor>();

	public float m_dissolve;		// 0 보임 ~ 1 사라짐

	public void SetGradeShader(eSHADER_TYPE type){
		m_gradeShader = type;
	}

	public void SetActiveSilhouette(bool active){
		m_activeSilhouette = active;
	}

	//! color 로 번쩍였다가 duration 동안 원래 색으로 돌아온다
	public void ActiveLerpColor(Color color, float duration){
		m_lerpColor = color;
		m_lerpDuration = duration;
		m_lerpTime = duration;
	}

	public void SetSkinColor(Color color, bool active){
		m_skinColor = color;
		m_activeSkinColor = active;
	}

	//! 상태이상 색을 duration 동안 겹쳐 입힌다
	public void AddMultiColor(Color color, float duration){
		KMultiColor multiColor = new KMultiColor();
		multiColor.m_color = color;
		multiColor.m_duration = duration;
		m_multiColors.Add(multiColor);
	}

	//! active 면 사라지고 아니면 나타난다
	public IEnumerator CoActiveDissolve(bool active){
		float start = m_dissolve;
		float end = active ? 1.0f : 0.0f;
		float accumTime = 0.0f;
		while( accumTime < DISSOLVE_TIME ){
			accumTime += KTime.deltaTime;
			m_dissolve = Mathf.Lerp(start, end, accumTime / DISSOLVE_TIME);
			yield return null;
		}
		m_dissolve = end;
	}

	public void Tick(float deltaTime){
		if( m_lerpTime > 0.0f )
			m_lerpTime = Mathf.Max(0.0f, m_lerpTime - deltaTime);

		for( int i = m_multiColors.Count - 1; i >= 0; --i ){
			m_multiColors[i].m_duration -= deltaTime;
			if( m_multiColors[i].m_duration <= 0.0f )
				m_multiColors.RemoveAt(i);
		}
	}
}
