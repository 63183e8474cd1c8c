/*
 * Keeps a target transform and can create a child object that carries a KLightning aimed at that
 * target.
 */
using UnityEngine;

public class KChainLightning : MonoBehaviour
{
	private Transform m_tm;
	private KLightning m_mainLighting;

	public Transform m_tmTaget;

	void Awake()
	{
		m_tm = gameObject.transform;
	}

	void Update()
	{
	}

	private void Create()
	{
		GameObject	nodeLight	=	new GameObject("main");
		nodeLight.transform.parent	=	m_tm;
		m_mainLighting = nodeLight.AddComponent<KLightning>();
		m_mainLighting.m_tmTaget = m_tmTaget;
	}
}
