using UnityEngine;
using System.Collections.Generic;

public class KUnitGroupData
{
    public int m_groupIndex = 0;
    public string m_desc;
    /// <summary>
    /// Null until assigned; check it before iterating the unit indices.
    /// </summary>
    public List<int> m_unitIndexs = null;
}
