using UnityEngine;

//상자 안에서 어떤 아이템이 몇개 나오는지 결정하는 클래스

public class KItemRandomBoxData
{
    public int m_index;
    public string m_name;
    public eITEM_CLASS m_class;		// 아이템 등급 노멀/매직/유니크/일반아이템=0
    public int m_itemIndex;		//아이템 index
    /// <summary>
    /// Always allocated with six entries before any data is assigned.
    /// </summary>
    public int[] m_counts = new int[6];		// 아이템 개수 3이상
    public float m_min;		// 최소 옵션수치
    public float m_max;		// 최대 옵션수치
}
