// Stand-in for NGUI's NGUITools (NGUI plug-in): activate objects and destroy objects or children (detached at once, gone at frame end).
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    public static void Destroy(Object obj)
    {
        if (obj == null)
            return;
        if (obj is Transform)
            obj = ((Transform)obj).gameObject;
        if (obj is GameObject)
            ((GameObject)obj).transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform t)
    {
        while (t.childCount > 0)
            Destroy(t.GetChild(0).gameObject);
    }
}
