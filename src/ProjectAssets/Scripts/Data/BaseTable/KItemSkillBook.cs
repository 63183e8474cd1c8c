using UnityEngine;

/// <summary>
/// Drop table row; m_index identifies the row, and m_itemIndex holds a separate item index.
/// </summary>
public class KDropItemData
{
    public int m_index;
    public string m_name;
    public eITEM_TYPE m_type;
    public string m_fileName;
    public string m_imageName;
    public int m_itemIndex;
}
