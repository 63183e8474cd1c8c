using UnityEngine;

/// <summary>
/// Base window that normalizes button visuals, wires "btn_close" and can block input through its
/// child colliders.
/// </summary>
public class KWindow : MonoBehaviour
{
	//해당 윈도우에 존재하고 있는 페널(창)의 콜라이더를 저장하는 배열
	protected BoxCollider[] m_colliders;

	//창 이벤트 생성(창 닫기 등)
	public UIEventListener.VoidDelegate DoClose;

	protected bool m_isUseInput = true;

	public bool UseInput
	{
		get { return m_isUseInput; }
		set { m_isUseInput = value; }
	}

	public virtual bool Init()
	{
		//창에 존재하고 있는 버튼들의 컴포넌트들을 가져온다.
		UIButton[] btns = gameObject.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<btns.Length; ++i)
		{
			//기본 색상 설정 (흰색)
			btns[i].defaultColor = Color.white;
			btns[i].hover = Color.white;
			btns[i].pressed = Color.white;
			btns[i].disabledColor = Color.gray;
			btns[i].duration = 0.0f;

			//가져온 버튼 컴포넌트의 이름이 종료 버튼이면
			if(btns[i].name.Equals("btn_close"))
			{
				//해당 버튼에 클릭 이벤트를 넣어 준다.
				UIEventListener.Get(btns[i].gameObject).onClick = OnClickClose;
			}
		}

		//UIButton 컴포넌트가 아닌 UIButtonScale 컴포넌트의 Duration도 0으로 바꿔준다.
		UIButtonScale[] animBtns = gameObject.GetComponentsInChildren<UIButtonScale>(true);
		for(int i=0; i<animBtns.Length; ++i)
		{
			animBtns[i].duration = 0.0f;
		}
		return true;
	}

	public void SetBlockNotify(bool block)
	{
		//해당 윈도우에 존재하고 있는 페널(창) 콜라이더를 가져온다.
		m_colliders = GetComponentsInChildren<UnityEngine.BoxCollider>(true);

		//페널이 null이면
		if(m_colliders == null)
			return;
		
		//찾아낸 페널의 갯수만큼 배열을 순환한다.
		for(int i=0; i<m_colliders.Length; ++i)
		{
			//여기서 콜라이더는 해당 페널의 콜라이더를 의미한다.
			BoxCollider b = m_colliders[i];

			//해당 페널의 버튼을 컴포넌트에서 가져온다.
			UIButtonColor btn = b.gameObject.GetComponent<UIButtonColor>();

			//만약 버튼이 null이 아니고 버튼의 state가 Disabled일 때 continue 구문으로 넘어간다.
			if(null != btn && btn.state == UIButtonColor.State.Disabled)
				continue;

			//버튼의 유효성을 block에 넘어온 bool값의 반대 bool 값으로 설정한다.
			b.enabled = !block;
		}
	}

	public virtual void Release(){}

	public virtual void UpdateWindow(){}

	public virtual void Complete() {}

	public virtual void Close()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(this);
	}

	//x 버튼 클릭했을 때 발생
	public virtual void OnClickClose(GameObject go)
	{
		// The sound plays before the window is popped.
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0001");

		Close();
	}
}
