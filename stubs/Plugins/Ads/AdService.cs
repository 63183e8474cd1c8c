// Stand-in: the plain ad service that KAdsManager plays its ads through (the first commit names no ad SDK).
// Show reports the ad as watched on the next frame.
using System;
using System.Collections;
using UnityEngine;

public static class AdService
{
    static Runner s_runner;

    public static void Show(Action onWatched)
    {
        if (s_runner == null)
        {
            GameObject go = new GameObject("ad service");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_runner = go.AddComponent<Runner>();
        }
        s_runner.StartCoroutine(CoWatch(onWatched));
    }

    static IEnumerator CoWatch(Action onWatched)
    {
        yield return null;
        onWatched();
    }

    // The object that runs the wait.
    class Runner : MonoBehaviour
    {
    }
}
