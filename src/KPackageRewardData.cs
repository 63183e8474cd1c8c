/*
 * One reward step of a package: step index, two condition values, item indices and counts,
 * description.
 */
using UnityEngine;
using System.Collections.Generic;

public class KPackageRewardData
{
	public int m_packageID;
	public int m_index;
	public int m_packageIdx;
	public List<int> m_itemIndexs = new List<int>();
	public List<int> m_itemCounts = new List<int>();

	public int m_condition1;
	public int m_condition2;
	public string m_desc;
}
