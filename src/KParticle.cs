/*
 * Counts m_duration down each frame, then turns off emission on all child particle systems and
 * destroys the object m_destoyTime seconds later; Stop does the same without the countdown.
 */
using UnityEngine;
using System.Collections;

public class KParticle : MonoBehaviour 
{
	public float m_duration;
	private ParticleSystem[] m_pss;
	/// <summary>
	/// Delay after emission stops, so particles already emitted can finish before the object is
	/// removed.
	/// </summary>
	public float m_destoyTime = 2f;

	void Start () 
	{
		m_pss = gameObject.GetComponentsInChildren<ParticleSystem>();
	}

	void Update () 
	{
		m_duration -= KTime.deltaTime;
		if( 0 >= m_duration ) 
		{
			for( int i = 0; i < m_pss.Length; i++ )
			{
				m_pss[i].enableEmission = false;
				StartCoroutine( "CoSelfDestory" );
			}
		}
	}

	public void Stop ()
	{
		for( int i = 0; i < m_pss.Length; i++ )
		{
			m_pss[i].enableEmission = false;
			StartCoroutine( "CoSelfDestory" );
		}
	}

	private IEnumerator CoSelfDestory () 
	{
		yield return new WaitForSeconds( m_destoyTime );
		NGUITools.Destroy( this.gameObject );
	}
}
