/*
 * Holds shop entries, package definitions and the received status of each package in public
 * collections, which other code fills through the Add methods and reads directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class KShopManager : KMonoSingletonGeneratable<KShopManager>
{
	public List<KShopData> m_shopItems = new List<KShopData>();
	public List<KShopData> m_sortShopItems = new List<KShopData>();
	public List<KPackageData> m_packageItems = new List<KPackageData>();
	public Dictionary<int, int> m_packageStatusInfos = new Dictionary<int, int>();

	public bool Init()
	{
		return true;
	}

	public void Clear()
	{
		// m_sortShopItems and m_packageStatusInfos are left as they are.
		m_shopItems.Clear();
		m_packageItems.Clear();
	}

	public void SetPackageStatus( int packageIdx, int receivedIdx )
	{
		int itemCount = 0;
		// Inserts or overwrites, so the latest receivedIdx wins; itemCount serves only as the out
		// target.
		if( m_packageStatusInfos.TryGetValue( packageIdx, out itemCount ) == false )
			m_packageStatusInfos.Add( packageIdx, receivedIdx );
		else
			m_packageStatusInfos[packageIdx] = receivedIdx;
	}

	public KPackageData GetPackageItem( int packageIdx )
	{
		// Linear search that returns the first match by m_index, or null.
		for( int i=0; i<m_packageItems.Count; ++i )
		{
			KPackageData item = m_packageItems[i];
			if( item.m_index == packageIdx )
				return item;
		}

		return null;
	}

	public void AddPackageItem( KPackageData data )
	{
		m_packageItems.Add( data );
	}

	public void AddShopItem( KShopData data )
	{
		m_shopItems.Add( data );
	}

	public List<KShopData> GetShopList( )
	{
		return this.m_shopItems;
	}
}
