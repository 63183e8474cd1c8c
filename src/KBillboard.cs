/*
 * Each late update turns this object to match the main camera's facing.
 */
using UnityEngine;

public class KBillboard : MonoBehaviour 
{
	//static, private, const
	private Transform m_target;

	void Start () 
	{
		m_target = Camera.main.gameObject.transform;
	}

	void LateUpdate () 
	{
		transform.rotation = Quaternion.LookRotation(m_target.forward, m_target.up);
	}
}
