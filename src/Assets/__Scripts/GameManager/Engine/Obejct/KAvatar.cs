using UnityEngine;
using System.Collections.Generic;

//! 액터의 모델: 애니메이션, 머리 위 HP 바와 MP(기절) 바, 장비 부위, 색 효과(SHADER).
//! 그려지는 것은 없으므로 지금 상태(애니메이션 이름과 시간, 바 값과 표시, 부위, 색)만 기억한다.
public class KAvatar : MonoBehaviour {
	public string m_animationName = string.Empty;
	public bool m_animationLoop;
	public float m_animationSpeed = 1.0f;
	public float m_animationTime;
	public bool m_animationPlay = true;

	public bool m_hasHpBar;
	public Color m_hpBarColor;
	public float m_hpBarHeight;
	public float m_hpBarValue = 1.0f;
	public bool m_visibleHpBar;

	public bool m_hasMpBar;
	public Color m_mpBarColor;
	public float m_mpBarValue = 1.0f;
	public bool m_visibleMpBar;

	public bool m_visibleWeapon = true;
	public Dictionary<eITEM_SLOT, string> m_parts = new Dictionary<eITEM_SLOT, string>();

	KAvatarShader m_shader;

	public KAvatarShader SHADER{
		get{
			if( null == m_shader )
				m_shader = new KAvatarShader();
			return m_shader;
		}
	}

	public void Init(){
		if( null == m_shader )
			m_shader = new KAvatarShader();
		m_animationPlay = true;
	}

	public void Tick(float timeScale){
		float deltaTime = KTime.deltaTime * timeScale;
		if( m_animationPlay )
			m_animationTime += deltaTime * m_animationSpeed;
		SHADER.Tick(deltaTime);
	}

	//! restart 가 false 면 같은 애니메이션은 이어서 재생한다. fade 는 섞이는 시간(그려지지 않으므로 쓰지 않음).
	public void SetAnimation(string name, bool loop = false, float speed = 1.0f, float fade = 0.0f, bool restart = true){
		m_animationLoop = loop;
		m_animationSpeed = speed;
		if( false == restart && m_animationName == name )
			return;
		m_animationName = name;
		m_animationTime = 0.0f;
	}

	public void AnimationStop(){
		m_animationPlay = false;
	}

	public void AnimationPlay(){
		m_animationPlay = true;
	}

	//! 장착 아이템으로 부위(모델 파일 이름)를 바꾼다
	public void ChangeParts(Dictionary<eITEM_SLOT, KItem> equipItems){
		m_parts.Clear();
		foreach( KeyValuePair<eITEM_SLOT, KItem> kv in equipItems ){
			KItemData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(kv.Value.m_index);
			if( null != data )
				m_parts[kv.Key] = data.m_fileName;
		}
	}

	public void CreateHPbar(Color color, float height){
		m_hasHpBar = true;
		m_hpBarColor = color;
		m_hpBarHeight = height;
		m_hpBarValue = 1.0f;
		m_visibleHpBar = true;
	}

	public void CreateDizzyBar(Color color){
		m_hasMpBar = true;
		m_mpBarColor = color;
		m_mpBarValue = 1.0f;
		m_visibleMpBar = true;
	}

	public void SetHpbarValue(float value){
		m_hpBarValue = Mathf.Clamp01(value);
	}

	public void SetMpbarValue(float value){
		m_mpBarValue = Mathf.Clamp01(value);
	}

	public void SetVisibleHpBar(bool visible){
		m_visibleHpBar = visible;
	}

	public void SetVisibelMpBar(bool visible){
		m_visibleMpBar = visible;
	}

	public void SetVisibleWeapon(bool visible){
		m_visibleWeapon = visible;
	}
}
