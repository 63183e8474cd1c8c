/*
 * Plays sound effects and background music, each on its own child GameObject with an AudioSource
 * and a KSound, and caches loaded clips by resource path. An effect is skipped when sound is off
 * or when the same name started within the last few ticks; music always plays, but at volume 0
 * when music is off. Tick reaps any entry whose source has stopped and destroys its object, so
 * stopping a sound only queues it for cleanup on the next Tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class KSoundManager : KMonoSingletonGeneratable<KSoundManager>
{
	/// <summary>
	/// Clip cache keyed by full resource path; Clear empties it.
	/// </summary>
	Dictionary< string, AudioClip >		m_resources = new Dictionary< string, AudioClip >();

	AudioListener		m_listener;
	AudioSource			m_as;

	List<KSound>		m_bgms = new List<KSound>();
	List<KSound>		m_sounds = new List<KSound>();

	bool				m_playSound = false;
	bool				m_playBMG = false;

	public bool PlaySound { set{ m_playSound = value; } }
	public bool OnBGM { set{ m_playBMG = value; } }

	public bool Init()
	{
		if( null == m_listener )
			m_listener = gameObject.AddComponent<AudioListener>();

		if( null == m_as )
			m_as = gameObject.AddComponent<AudioSource>();

		m_as.playOnAwake = false;
		m_as.loop = true;
		m_as.volume = 0.4f;

		m_playSound = KMonoSingletonGeneratable<KSettingManager>.Instance.Sound;
		m_playBMG = KMonoSingletonGeneratable<KSettingManager>.Instance.Music;

		return true;
	}

	public void Clear()
	{
		m_resources.Clear();
	}

	public void Tick()
	{
		// Walks backwards so that removing an entry does not skip the next one.
		for( int i=m_bgms.Count-1; i>=0; --i )
		{
			var bgm = m_bgms[i];
			if( !bgm.m_source.isPlaying )
			{
				m_bgms.Remove( bgm );
				NGUITools.Destroy( bgm.gameObject );
			}
		}

		for( int i=m_sounds.Count-1; i>=0; --i )
		{
			var sound = m_sounds[i];
			if( !sound.m_source.isPlaying )
			{
				m_sounds.Remove( sound );
				NGUITools.Destroy( sound.gameObject );
			}
		}
	}

	public void StopAllSound()
	{
		// Only effects are stopped here; their objects are destroyed on the next Tick.
		for( int i=0; i<m_sounds.Count; ++i )
		{
			KSound sound = m_sounds[i];
			sound.StopImmediate();
		}
	}

	public void SetVolumeAllBGM( float volume )
	{
		for( int i=0; i<m_bgms.Count; ++i )
		{
			var bgm = m_bgms[i];
			bgm.SetVolume( volume );
		}
	}

	public void PlayBGM( string name )
	{
		CreateBGM( name );
	}

	public bool IsPlayBGM( string name )
	{
		for( int i=0; i<m_bgms.Count; ++i )
		{
			KSound bgm = m_bgms[i];
			if( bgm.m_name.Equals( name ) )
			{
				return true;
			}
		}

		return false;
	}

	public void StopBGM( string name )
	{
		for( int i=0; i<m_bgms.Count; ++i )
		{
			var bgm = m_bgms[i];
			if( bgm.m_name == name )
			{
				// Every BGM with this name fades out over one second.
				bgm.Stop( 1.0f );
			}
		}
	}

	public void StopBGM( float time = 0 )
	{
		for( int i=0; i<m_bgms.Count; ++i )
		{
			var bgm = m_bgms[i];
			bgm.Stop( time );
		}
	}

	public void PauseBGM( string name, bool pause )
	{
		for( int i=0; i<m_bgms.Count; ++i )
		{
			var bgm = m_bgms[i];
			if( bgm.m_name == name )
			{
				// A muted source still reports that it is playing, so Tick keeps paused music;
				// only the first matching name is changed.
				bgm.SetPause( pause );
				break;
			}
		}
	}

	bool IsAlreadyPlaySound( string key, int tick )
	{
		for( int i=0; i<m_sounds.Count; ++i ) 
		{
			var sound = m_sounds[i];
			if( key.Equals( sound.m_name ) ) 
			{
				// The same name within 2 ticks counts as a repeat: for a sound started at tick
				// 100, a request at 102 is skipped and one at 103 plays.
				int distance = Mathf.Abs( tick - sound.m_tick );
				if( distance < 3 )
					return true;
			}
		}

		return false;
	}

	GameObject CreateSound( string name, bool loop=false ) 
	{
		if( IsAlreadyPlaySound( name, KApp.Instance.m_tick ) )
			return null;

		GameObject o = new GameObject("sound");
		KUtil.AttachNode(gameObject, o);
		var source = o.AddComponent<AudioSource>();
		var ks = o.AddComponent<KSound>();
		ks.m_name = name;
		ks.m_tick = KApp.Instance.m_tick;
		ks.m_source = source;
		m_sounds.Add(ks);
		
		string path = KString.Format( "sound/fx/{0}", name );
		source.clip = GetResource( path );
		source.loop = loop;
		source.Play();
		return o;
	}

	GameObject CreateBGM( string name ) 
	{
		string path = KString.Format( "sound/bgm/{0}", name );

		GameObject o = new GameObject("BGM");
		KUtil.AttachNode( gameObject, o );
		var source = o.AddComponent<AudioSource>();
		var ks = o.AddComponent<KSound>();
		ks.m_name = name;
		ks.m_source = source;
		m_bgms.Add( ks );

		source.clip = GetResource( path );

		// With music off the track starts silent rather than not at all, so it keeps its place in
		// m_bgms.
		if( m_playBMG ) 
			source.volume = 1.0f;
		else
			source.volume = 0.0f;

		source.loop = true;
		source.Play();
		return o;
	}

	public void RemoveSound( GameObject go )
	{
		if( go == null )
			return;

		KSound ks = go.GetComponent< KSound >();
		m_sounds.Remove( ks );
		NGUITools.Destroy( ks.gameObject );
	}

	public void PlaySoundFx( string name )
	{
		if( m_playSound == false )
			return;

		CreateSound( name, loop: false );
	}

	public void PlaySoundFx( AudioClip ac )
	{
		if( m_playSound == false )
			return;

		CreateSound( ac.name, loop: false );
	}

	public GameObject PlayLoopSoundFx( string name )
	{
		if( m_playSound == false )
			return null;

		// Looped effects keep playing, so Tick reaps them only after StopAllSound, or RemoveSound
		// ends them directly.
		var o = CreateSound( name, loop: true );
		KUtil.AttachNode(gameObject, o);
		return o;
	}

	public AudioClip GetResource( string path )
	{
		AudioClip ac = null;
		// A missing clip is cached as null too, so later calls return null without reloading.
		if( m_resources.TryGetValue( path, out ac ) == true )
			return ac;

		ac = Resources.Load( path ) as AudioClip;
		m_resources.Add( path, ac );
		return ac;
	}

    /// <summary>
    /// Preloads a clip into the same cache without returning it.
    /// </summary>
    public void Load(string path)
    {
        AudioClip ac = null;
        if (m_resources.TryGetValue(path, out ac) == true)
            return;

        ac = Resources.Load(path) as AudioClip;
        m_resources.Add(path, ac);
    }
}
