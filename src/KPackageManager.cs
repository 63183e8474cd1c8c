/*
 * Tracks the server-reported status of bought packages, keyed by package index, and answers UI
 * questions about them. Each status entry is compared against the package's reward steps from
 * KDataManager. A step counts as received when its m_index is at or below the entry's
 * m_receivedIdx. An unreceived step is then judged against the champion's level (indices 1-4),
 * cleared floor (5-6) or receive day (7). AddPackage fills the table, and the query methods only
 * read it, along with the champion info from KMy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KPackageManager : KMonoSingletonGeneratable<KPackageManager>
{
	/// <summary>
	/// Each list holds one entry per distinct package ID, as AddPackage maintains it.
	/// </summary>
	public Dictionary<int, List<KPackageInfo>> m_packageStatusInfos = new Dictionary<int, List<KPackageInfo>>();

	public bool Init()
	{
		return true;
	}

	/// <summary>
	/// Returns the first entry for the index, or null if the index was never added; AddPackage
	/// builds each new list with one entry, so [0] exists for those lists.
	/// </summary>
	public KPackageInfo GetPackageStatusInfo( int packcageIdx )
	{
		List<KPackageInfo> infos;
		if( m_packageStatusInfos.TryGetValue( packcageIdx, out infos ) )
		{
			KPackageInfo info = infos[0];
			return info;
		}

		return null;
	}

	/// <summary>
	/// Scans every list in turn and returns the key of the first list that holds the ID, or -1 if
	/// no entry matches.
	/// </summary>
	public int GetPackageIndexByID( UInt64 packageID )
	{
		var enumerator = m_packageStatusInfos.GetEnumerator();
		while( enumerator.MoveNext() )
		{
			List<KPackageInfo> infos = enumerator.Current.Value;
			for( int i = 0; i < infos.Count; ++i )
			{
				if( infos[i].m_ID == packageID )
				{
					KPackageInfo findedInfo = infos[i];
					return enumerator.Current.Key;
				}
			}
		}

		return -1;
	}

	public bool IsGoldBuff()
	{
		int clearFloorNumber = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber;

		var enumerator = m_packageStatusInfos.GetEnumerator();
		while( enumerator.MoveNext() )
		{
			List<KPackageInfo> packageInfos = enumerator.Current.Value;
			
			for( int i = 0; i < packageInfos.Count; ++i )
			{
				KPackageInfo packageInfo = packageInfos[i];

				// Only package indices 5 and 6 are considered here.
				if( packageInfo.m_packageIdx < 5 || 6 < packageInfo.m_packageIdx )
				{
					continue;
				}

				List<KPackageRewardData> rewardDatas = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData( packageInfo.m_packageIdx );
				KPackageRewardData lastData = rewardDatas[rewardDatas.Count - 1];
				// If the last reward step is already received, the package is complete and is
				// skipped.
				if( packageInfo.m_receivedIdx >= lastData.m_index )
				{
					continue;
				}

				// Example: a last step with m_condition1 30 gives true for a cleared floor of 12
				// or 30, and false for 31.
				if( lastData.m_condition1 >= clearFloorNumber )
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool IsExpBuff()
	{
		int champLevel = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level;

		var enumerator = m_packageStatusInfos.GetEnumerator();
		while( enumerator.MoveNext() )
		{
			List<KPackageInfo> packageInfos = enumerator.Current.Value;

			for( int i = 0; i < packageInfos.Count; ++i )
			{
				KPackageInfo packageInfo = packageInfos[i];

				// Every index up to 4 passes this filter, including 0 and negatives; the level
				// test below mirrors IsGoldBuff's floor test.
				if( 4 < packageInfo.m_packageIdx )
				{
					continue;
				}

				List<KPackageRewardData> rewardDatas = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData( packageInfo.m_packageIdx );
				KPackageRewardData lastData = rewardDatas[rewardDatas.Count - 1];
				if( packageInfo.m_receivedIdx >= lastData.m_index )
				{
					continue;
				}

				if( lastData.m_condition1 >= champLevel )
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool IsNewPackage( int packageIdx )
	{
		KPackageInfo packageInfo = GetPackageStatusInfo( packageIdx );
		if( packageInfo == null )
		{
			return false;
		}

		// Both a status entry and reward data must exist, or the package is not new.
		List<KPackageRewardData> rewardDatas = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData( packageIdx );
		if( rewardDatas == null )
		{
			return false;
		}

		// Indices 1-4 test the champion level, 5-6 the cleared floor and 7 the receive day; any
		// other index falls through to false.
		switch( packageIdx )
		{
		case 1:
		case 2:
		case 3:
		case 4:
			for( int i = 0; i < rewardDatas.Count; ++i )
			{
				KPackageRewardData rewardData = rewardDatas[i];
				if( packageInfo.m_receivedIdx >= rewardData.m_index )
				{
					continue;
				}

				// Example: m_receivedIdx 2, with steps 1-5 needing levels 10, 20, 30, 40 and 50,
				// at level 35. Steps 1 and 2 are skipped, and step 3 needs 30 <= 35, so the result
				// is true.
				if( rewardData.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level )
				{
					return true;
				}
			}
			break;

		case 5:
		case 6:
			for( int i = 0; i < rewardDatas.Count; ++i )
			{
				KPackageRewardData rewardData = rewardDatas[i];
				if( packageInfo.m_receivedIdx >= rewardData.m_index )
				{
					continue;
				}

				if( rewardData.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber )
				{
					return true;
				}
			}
			break;

		case 7:
			for( int i = 0; i < rewardDatas.Count; ++i )
			{
				KPackageRewardData rewardData = rewardDatas[i];
				if( packageInfo.m_receivedIdx >= rewardData.m_index )
				{
					continue;
				}

				// Compares the day-of-year of the stored receive time with today's; any unreceived
				// step on a different day gives true.
				if( DateTime.Parse( packageInfo.m_receivedDateTime.ToString() ).DayOfYear != DateTime.Now.DayOfYear )
				{
					return true;
				}
			}
			break;
		}

		return false;
	}

	public bool IsNewRewardPackage()
	{
		var enumerator = m_packageStatusInfos.GetEnumerator();
		bool returnValue = false;

		while( enumerator.MoveNext() )
		{
			int packageIdx = enumerator.Current.Key;
			List<KPackageInfo> infos = enumerator.Current.Value;
			// Only the first status entry of each index is checked.
			KPackageInfo mainInfo = infos[0];

			List<KPackageRewardData> rewardDatas = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageRewardData( packageIdx );

			if( rewardDatas == null )
			{
				continue;
			}

			// 마지막으로 받을 인덱스
			KPackageRewardData lastData = rewardDatas[rewardDatas.Count - 1];
			// An m_receivedIdx equal to the last step's index means every step is received, so the
			// package is skipped.
			if( lastData.m_index == mainInfo.m_receivedIdx )
			{
				continue;
			}

			switch( packageIdx )
			{
			case 1:
			case 2:
			case 3:
			case 4:
				for( int i = 0; i < rewardDatas.Count; ++i )
				{
					KPackageRewardData rewardData = rewardDatas[i];
					if( mainInfo.m_receivedIdx >= rewardData.m_index )
					{
						continue;
					}

					if( rewardData.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level )
					{
						returnValue = true;
						// This break leaves only the inner loop; the outer loop keeps scanning the
						// other packages, and returnValue stays true once set.
						break;
					}
				}
				break;

			case 5:
			case 6:
				for( int i = 0; i < rewardDatas.Count; ++i )
				{
					KPackageRewardData rewardData = rewardDatas[i];
					if( mainInfo.m_receivedIdx >= rewardData.m_index )
					{
						continue;
					}

					if( rewardData.m_condition1 <= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber )
					{
						returnValue = true;
						break;
					}
				}
				break;

			case 7:
				for( int i = 0; i < rewardDatas.Count; ++i )
				{
					KPackageRewardData rewardData = rewardDatas[i];
					if( mainInfo.m_receivedIdx >= rewardData.m_index )
					{
						continue;
					}

					if( DateTime.Parse( mainInfo.m_receivedDateTime.ToString() ).DayOfYear != DateTime.Now.DayOfYear )
					{
						returnValue = true;
						break;
					}
				}
				break;
			}
		}

		return returnValue;
	}

	public void AddPackage( UInt64 packageID, int packageIdx, int receivedIdx, string receiveTime )
	{
		List<KPackageInfo> infos;
		// A new index gets a list with this single entry; an existing index has its entry with the
		// same ID updated, or a new entry appended.
		if( !m_packageStatusInfos.TryGetValue( packageIdx, out infos ) )
		{
			infos = new List<KPackageInfo>();
			m_packageStatusInfos.Add( packageIdx, infos );
			
			KPackageInfo newPackageInfo = new KPackageInfo();
			newPackageInfo.m_ID = packageID;
			newPackageInfo.m_packageIdx = packageIdx;
			newPackageInfo.m_receivedIdx = receivedIdx;
			// receiveTime must be a string DateTime.Parse accepts, or this throws.
			newPackageInfo.m_receivedDateTime = DateTime.Parse( receiveTime );
			infos.Add( newPackageInfo );
		}
		else
		{
			KPackageInfo info = null;
			for( int i = 0; i < infos.Count; ++i )
			{
				if( infos[i].m_ID == packageID )
				{
					info = infos[i];
					break;
				}
			}

			if( info == null )
			{
				info = new KPackageInfo();
				infos.Add( info );
			}

			info.m_ID = packageID;
			info.m_packageIdx = packageIdx;
			info.m_receivedIdx = receivedIdx;
			info.m_receivedDateTime = DateTime.Parse( receiveTime );
		}
	}

	public bool IsBuyedPackage( int packageIdx )
	{
		KPackageData itemData = KMonoSingletonGeneratable<KShopManager>.Instance.GetPackageItem( packageIdx );
		// A shop entry with m_dupulicateBuy above zero always reports not bought; otherwise any
		// recorded status for the index counts as bought.
		if( itemData != null && itemData.m_dupulicateBuy > 0 )
		{
			return false;
		}
		return m_packageStatusInfos.ContainsKey( packageIdx );
	}
}
