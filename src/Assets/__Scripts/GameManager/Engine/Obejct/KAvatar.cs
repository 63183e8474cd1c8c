using UnityEngine;
using System.Collections.Generic;

//! 액터의 모델: 애니메이션, 머리 위 HP 바와 MP(기절) 바, 장비 부위, 색 효과(SHADER).
//! 그리는 것(렌더러)이 없으므로 아무 상태도 남기지 않는다.
public class KAvatar : MonoBehaviour {
	KAvatarShader m_shader = new KAvatarShader();

	public KAvatarShader SHADER{
		get{ return m_shader; }
	}

	public void Init(){
	}

	public void Tick(float timeScale){
	}

	public void SetAnimation(string name, bool loop = false, float speed = 1.0f, float fade = 0.0f, bool restart = true){
	}

	public void AnimationStop(){
	}

	public void AnimationPlay(){
	}

	public void ChangeParts(Dictionary<eITEM_SLOT, KItem> equipItems){
	}

	public void CreateHPbar(Color color, float height){
	}

	public void CreateDizzyBar(Color color){
	}

	public void SetHpbarValue(float value){
	}

	public void SetMpbarValue(float value){
	}

	public void SetVisibleHpBar(bool visible){
	}

	public void SetVisibelMpBar(bool visible){
	}

	public void SetVisibleWeapon(bool visible){
	}
}
