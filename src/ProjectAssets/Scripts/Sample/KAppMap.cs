/*
 * Sample driver for map generation. Start initialises the map manager and looks up a tile object.
 * Each left click starts a coroutine that freezes time, waits for the dungeon build to finish, and
 * then restores the time scale to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KAppMap : MonoBehaviour
{
    GameObject m_go= null;
    void Start()
    {
        KMonoSingletonGeneratable<KMapManager>.Instance.Init();
        m_go = GameObject.Find("Tile_1_brick_A");
    }

    void Update()
    {
        if( Input.GetMouseButtonDown(0) )
        {
            StartCoroutine(CoCreateMap());
        }
        if( Input.GetMouseButtonDown(1) )
        {
            
        }
    }

    IEnumerator CoCreateMap()
    {
        Time.timeScale = 0.0f;
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.CoCreateDugeon());
        // yield return null waits one frame whatever Time.timeScale is, so these four frames pass
        // while time is frozen.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        Time.timeScale = 1.0f;
    }

    IEnumerator CoResetMap()
    {
        yield return StartCoroutine(KMonoSingletonGeneratable<KMapManager>.Instance.Reset());
    }
}
