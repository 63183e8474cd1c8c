using UnityEngine;

//! 구역 파일의 위치 (게이트, 몬스터 젠 위치)
public class KSpotData
{
	public int m_ID;
	public eSPOT_TYPE m_type;
	public Vector3 m_pos;

	/// <summary>
	/// Overwrites all three fields, so one instance can be reinitialized and reused.
	/// </summary>
	public void Init(int id, eSPOT_TYPE type, Vector3 pos)
	{
		m_ID = id;
		m_type = type;
		m_pos = pos;
	}
}
