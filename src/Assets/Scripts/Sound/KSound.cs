/*
 * Wraps one AudioSource with a name and start tick, and supports immediate or faded stops and
 * pausing by muting.
 */
using UnityEngine;
using System.Collections;

public class KSound : MonoBehaviour
{
	public string m_name;
	public int m_tick;
	public AudioSource m_source;

	public void Stop( float time )
	{
		if( time <= 0 )
			m_source.Stop();
		else
		{
			// Cancels any fade already running so that two fades do not fight over the volume.
			StopAllCoroutines();
			StartCoroutine( CoFadeStop( time ) );
		}
	}

	public void SetVolume( float volume )
	{
		m_source.volume = volume;
	}

	public void SetPause( bool pause )
	{
		if( pause )
			m_source.mute = true;
		else
		{
			// Unpausing restarts the clip from its beginning.
			m_source.time = 0;
			m_source.mute = false;
		}
	}
	
	public void StopImmediate()
	{
		m_source.Stop();
	}

	IEnumerator CoFadeStop( float time )
	{
		var orgVolume = m_source.volume;
		float accumTime = 0;
		while( m_source.volume > 0 )
		{
			accumTime += KTime.deltaTime;
			// Mathf.Lerp clamps t, so the volume reaches 0 once accumTime reaches time and the
			// loop ends.
			float t = accumTime / time;
			m_source.volume = Mathf.Lerp( orgVolume, 0.0f, t );
			yield return null;
		}
		m_source.Stop();
	}
}
