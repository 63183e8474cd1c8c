using UnityEngine;

//! 맵 타일/오브젝트: 나타날 때 제자리에서 얼마나 떨어진 높이에서 오는지 (타일 -30 아래, 오브젝트 50 위) 기억한다.
public class KMapObject : MonoBehaviour
{
	public Vector3 m_originPos;
	public int m_offsetHeight;

	public void Init(int offsetHeight)
	{
		m_offsetHeight = offsetHeight;
		// The origin is captured here, so Init must be called after the object is at its resting
		// position.
		m_originPos = transform.position;
	}
}
