// Stand-in for NGUI's UIGrid/UIScrollView/UIDragScrollView (NGUI plug-in): the grid lays out its active children sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    const float CellWidth = 200f;

    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
            Reposition();
    }

    // Orders the active children by name (as sibling order and as cell positions in a row).
    public void Reposition()
    {
        repositionNow = false;
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf)
                list.Add(child);
        }
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        for (int i = 0; i < list.Count; ++i)
        {
            list[i].SetSiblingIndex(i);
            list[i].localPosition = new Vector3(CellWidth * i, 0f, list[i].localPosition.z);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition()
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
