/*
 * Turns a joystick widget's callbacks into a direction and strength that other code polls.
 * SetActive finds the joystick and its collider on first use. When activating, it hooks Down, Up
 * and Drag as the widget's callbacks; when deactivating, it only disables the collider. Down and
 * Up zero the direction and offset. Drag refreshes both from the knob position.
 */
using UnityEngine;

public class KInputSystem : KMonoSingletonGeneratable<KInputSystem>
{
	UIJoystick		m_joystick;
	
	BoxCollider		m_collider;
	
	Vector3			m_direction = Vector3.zero;
	float			m_offset = 0.0f;
	

	bool			m_active = false;

	bool			m_down = false;
	bool			m_isDrag = false;
	
	public bool IsDown
	{
		get{ return m_down; }
	}

	public bool IsDrag
	{
		get
		{
			// m_isDrag is only ever set, so after Down or Up this becomes false through the zeroed
			// direction.
			if(m_direction != Vector3.zero && m_isDrag == true)
				return true;

			return false;
		}
	}

	public float Offset
	{
		get{ return m_offset; }
	}

	public Vector3 Direction
	{
		get{ return m_direction; }	
	}
	
	public bool Init()
	{
		return true;
	}

	public void SetActive(bool active)
	{
		// With no joystick in the GUI, the call returns early and m_active keeps its old value.
		if( null == KMonoSingletonGeneratable<KGUI>.Instance.Joystick )
			return;
		
		m_active = active;
		
		if( null == m_joystick )
		{
			m_joystick = KMonoSingletonGeneratable<KGUI>.Instance.Joystick.GetComponentInChildren<UIJoystick>();
			m_joystick.normalize = true;
			m_collider = m_joystick.gameObject.GetComponent<BoxCollider>();
		}
		
		if(active == true)
		{
			m_joystick.DoDown = new System.Action( Down );
			m_joystick.DoUp = new System.Action( Up );
			m_joystick.DoDrag = new System.Action( Drag );

			m_collider.enabled = true;
		}
		else
		{
			m_collider.enabled = false;
		}
	}
	
	public void Tick()
	{
	}
	
	public void Down()
	{
		m_down = true;
		
		m_direction = Vector3.zero;
		m_offset = 0.0f;
	}
	
	public void Up()
	{
		m_down = false;
		
		m_direction = Vector3.zero;
		m_offset = 0.0f;
	}
	
	public void Drag()
	{
		// Knob position (0.6, 0.8) gives an offset of 1.0 and a direction of (0.6, 0, 0.8): screen
		// y maps onto world z.
		m_offset = Vector2.Distance(Vector2.zero, m_joystick.position);
		Vector3 dir = new Vector3( m_joystick.position.x, 0.0f, m_joystick.position.y );
		m_direction = dir.normalized;

		m_isDrag = true;
	}
}
