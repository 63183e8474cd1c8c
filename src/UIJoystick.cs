using UnityEngine;

// 화면 조이스틱: 누르고(DoDown) 끌고(DoDrag) 떼면(DoUp) KInputSystem에 알린다.
// position은 누른 곳에서 끈 거리. normalize이면 radius로 나눈 값(길이 1을 넘지 않는다).
public class UIJoystick : MonoBehaviour
{
	public float			radius = 100.0f;
	public bool				normalize = false;
	public Vector2			position = Vector2.zero;

	public System.Action	DoDown;
	public System.Action	DoUp;
	public System.Action	DoDrag;

	Vector2					m_drag = Vector2.zero;

	// NGUI: 누름/뗌
	void OnPress(bool pressed)
	{
		m_drag = Vector2.zero;
		position = Vector2.zero;

		if (pressed)
		{
			if (null != DoDown)
				DoDown();
		}
		else
		{
			if (null != DoUp)
				DoUp();
		}
	}

	// NGUI: 끌기 (이번 프레임에 움직인 양)
	void OnDrag(Vector2 delta)
	{
		// The drag is accumulated from the press point. OnPress resets it to zero.
		m_drag = new Vector2(m_drag.x + delta.x, m_drag.y + delta.y);

		if (normalize)
		{
			float x = m_drag.x / radius;
			float y = m_drag.y / radius;
			float length = Vector2.Distance(Vector2.zero, new Vector2(x, y));
			// This clamps to the unit circle. With radius 100, a drag of (150, 0) gives (1.5, 0)
			// and is scaled to (1, 0).
			if (length > 1.0f)
			{
				x /= length;
				y /= length;
			}
			position = new Vector2(x, y);
		}
		else
		{
			position = m_drag;
		}

		if (null != DoDrag)
			DoDrag();
	}
}
