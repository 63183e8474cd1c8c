/*
 * Loads GameObject prefabs and AnimationClips from Unity's Resources folder and caches them by
 * path, so repeat requests reuse the loaded asset. Load and GetResource fill the prefab cache,
 * GetClone instantiates from it, and GetAnimationResource keeps its own clip cache and hands out
 * copies. Both caches are created in Awake, so none of the methods work before Awake has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;


//! KResourceManager 클라이언트에서 사용하는 Prefab을 Load & 관리
public class KResourceManager : KMonoSingletonGeneratable<KResourceManager>
{

    #region Member

    Dictionary<string, GameObject> m_resources;
    Dictionary<string, AnimationClip> m_animations;
    #endregion
    #region Method

    public void Awake()
    {
        m_resources = new Dictionary<string, GameObject>();
        m_animations = new Dictionary<string, AnimationClip>();
    }

    public void Clear()
    {
        // Only the prefab cache is emptied; cached animation clips stay.
        m_resources.Clear();
    }

    //@ Resource 내부의 리소스를 로딩한다.
    public void Load(string path)
    {
        GameObject _resource = null;

        if (m_resources.TryGetValue(path, out _resource))
        {
            return;
        }

        // A missing asset is not cached, so the next Load asks Resources again.
        _resource = Resources.Load(path) as GameObject;
        if (null == _resource)
        {
            return;
        }
        m_resources.Add(path, _resource);
    }

    //! 메모리에 Load된 리소스를 path를 통해 가져온다.
    public GameObject GetResource(string path)
    {
        GameObject _resource = null;

        if (m_resources.TryGetValue(path, out _resource))
        {
            return _resource;
        }

        // Unlike Load, a missing asset is cached here as null, so later calls return null from the
        // cache without loading again.
        _resource = Resources.Load(path) as GameObject;
        m_resources.Add(path, _resource);

        return _resource;
    }

    //! 오브젝트를 만드는 함수
    public GameObject GetCloneResource(string path)
    {
        // Bypasses the cache and loads on every call; the name is copied because Instantiate
        // appends "(Clone)" to the copy's name.
        GameObject _loaded = Resources.Load(path) as GameObject;
        GameObject _instance = UnityEngine.Object.Instantiate(_loaded) as GameObject;
        _instance.name = _loaded.name;
        return _instance;
    }

    //! 메모리에 Load된 리소스를 path를 통해 가져오 Instantiate해 반환
    public GameObject GetClone(string path)
    {
        GameObject _resource = null;
        GameObject _instance = null;
        if (m_resources.TryGetValue(path, out _resource))
        {
            // Instances made here keep Unity's "(Clone)" name suffix, unlike those from
            // GetCloneResource.
            _instance = UnityEngine.Object.Instantiate(_resource) as GameObject;
            return _instance;
        }

        _resource = Resources.Load(path) as GameObject;
        if (null == _resource)
        {
            return null;
        }

        m_resources.Add(path, _resource);

        //! 생성
        _instance = UnityEngine.Object.Instantiate(_resource) as GameObject;

        return _instance;
    }

    public AnimationClip GetAnimationResource(string path)
    {
        AnimationClip _resource = null;
        AnimationClip _instance = null;
        if (m_animations.TryGetValue(path, out _resource))
        {
            // Each call returns a new clip copy renamed to the cached clip's name, so a caller can
            // modify it without touching the cached original.
            _instance = UnityEngine.Object.Instantiate(_resource) as AnimationClip;
            _instance.name = _resource.name;
            return _instance;
        }

        _resource = Resources.Load(path) as AnimationClip;
        if (null == _resource)
        {
            return null;
        }

        m_animations.Add(path, _resource);

        //! 생성
        _instance = UnityEngine.Object.Instantiate(_resource) as AnimationClip;
        _instance.name = _resource.name;
        return _instance;
    }

    #endregion
}
