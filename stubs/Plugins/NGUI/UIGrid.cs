// Stand-in for NGUI's UIGrid/UIScrollView/UIDragScrollView (NGUI plug-in): the grid lays out its active children sorted by name.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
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

    // Orders the active children by name (as sibling order and as cell positions).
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
            int x = maxPerLine > 0 ? i % maxPerLine : i;
            int y = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 pos = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, 0f)
                : new Vector3(cellWidth * y, -cellHeight * x, 0f);
            pos.z = list[i].localPosition.z;
            list[i].localPosition = pos;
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
