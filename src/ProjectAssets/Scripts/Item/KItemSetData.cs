/*
 * Set record: index, name, piece count and seven option slots.
 */
using UnityEngine;

public class KItemSetData
{
    public int m_index;
    public string m_setName;
    public int m_setCount;
    public int[] m_setOptions = new int[7];
}
