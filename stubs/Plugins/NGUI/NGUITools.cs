// Stand-in for NGUI's NGUITools (NGUI plug-in): activate objects and destroy objects or children (detached at once, gone at frame end).
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    public static void Destroy(GameObject go)
    {
        if (go == null)
            return;
        go.transform.parent = null;
        Object.Destroy(go);
    }

    public static void DestroyChildren(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; --i)
            Destroy(t.GetChild(i).gameObject);
    }
}
