/*
 * Keeps a shadow under its parent, snapping it to the ground each LateUpdate and shrinking it as
 * the parent rises; SetUpdate pauses this.
 */
using UnityEngine;

public class KShadow : MonoBehaviour
{
	private Transform m_tmParent;
	private Transform m_tm;
	private float m_scale;
	private float m_groundHeight;
	private int m_layerMask;
	private bool m_update;

	private void Awake()
	{
		m_tm			= transform;
		m_tmParent		= m_tm.parent;
		m_scale			= m_tm.localScale.x * 0.75f;

		m_groundHeight	= m_tmParent.position.y;

		m_update		= true;

		m_layerMask		= 1 << LayerMask.NameToLayer("BG");
	}

	public void SetUpdate( bool update )
	{
		m_update		= update;
	}

	public void SetParent( Transform tm )
	{
		m_tmParent		= tm;
	}

	private void LateUpdate()
	{
		if( !m_update )
			return;

		UpdateGroundPicking();

		Vector3 pos		= m_tm.position;
		Vector3 parent	= m_tmParent.position;
		// Half the vertical gap is the Lerp factor, clamped to 0..1: a gap of 1 gives 0.5, halfway
		// between m_scale and 0.2, and a gap of 2 or more gives 0.2.
		float height	= Mathf.Abs( parent.y - pos.y ) * 0.5f;
		float size		= Mathf.Lerp( m_scale, 0.2f, height);
		m_tm.localScale = new Vector3( size, 1, size);
	}

	private void UpdateGroundPicking ()
	{
		RaycastHit hitInfo;

		// Looks at most 5 units down on the BG layer; on a miss the shadow keeps its last
		// position.
		if( Physics.Raycast( m_tmParent.position, Vector3.down, out hitInfo, 5, m_layerMask ) )
		{
			m_tm.position= hitInfo.point;
		}
	}
}
