using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//! 맵(구역 파일) 생성과 진행.
//! 구역 파일은 Resources 의 map/<이름>.bytes (KAgentZone.Load 형식).
//! 던전 한 층은 구역들의 사슬: 각 구역은 START 게이트, GEN 위치들, 끝 게이트(다음 구역으로 가는 GATE 또는 층의 끝 GOAL).
public class KMapManager : KMonoSingletonGeneratable<KMapManager>
{
	/// <summary>
	/// One dungeon floor is built from these zones in this order, and the order is the play order.
	/// </summary>
	static readonly string[] DUNGEON_ZONES = { "map/dungeon_0", "map/dungeon_1" };

	GameObject m_goRoot = null;
	List<KAgentZone> m_agentZones = new List<KAgentZone>();
	int m_currentZoneIndex = 0;

	//! 마을 위치들
	Transform m_tmBallon = null;
	Transform m_tmPortal = null;
	List<Transform> m_tmPets = new List<Transform>();

	public bool Init()
	{
		return true;
	}

	//! 맵을 담을 환경을 새로 만든다. (전역 환경(isGlobal)은 쓰이지 않는다)
	public IEnumerator CreateEnvironment(bool isGlobal)
	{
		// Clear destroys any previous map root first, so zones from the last scene never stay in
		// m_agentZones.
		Clear();
		m_goRoot = new GameObject("root_map");
		yield return null;
	}

	//! 마을: START 게이트가 기구(캐릭터 자리), 끝 게이트가 던전 포탈, 기구 양 옆이 펫 자리.
	public IEnumerator CoCreateTown()
	{
		KAgentZone zone = CreateAgentZone("map/town");
		m_tmBallon = zone.GetStartGate().transform;
		m_tmPortal = zone.GetEndGate().transform;

		// The two pet spots sit diagonally on either side of the balloon, so GetPetTransform takes
		// index 0 or 1.
		Vector3[] petOffsets = { new Vector3(-1f, 0f, -1f), new Vector3(1f, 0f, 1f) };
		for(int i=0; i<petOffsets.Length; i++)
		{
			GameObject goPet = new GameObject("pet");
			KUtil.AttachNodeIdentity(zone.gameObject, goPet);
			goPet.transform.position = m_tmBallon.position + petOffsets[i];
			m_tmPets.Add(goPet.transform);
		}
		yield return null;
	}

	public IEnumerator CoCreateDugeon()
	{
		for(int i=0; i<DUNGEON_ZONES.Length; i++)
			CreateAgentZone(DUNGEON_ZONES[i]);
		yield return null;
	}

	public IEnumerator CoCreateTower()
	{
		CreateAgentZone("map/tower");
		yield return null;
	}

	public IEnumerator CoCreateTestZone()
	{
		CreateAgentZone("map/test");
		yield return null;
	}

	public IEnumerator CoCreatePrologue()
	{
		CreateAgentZone("map/prologue");
		yield return null;
	}

	//! 던전을 처음부터 다시 만든다
	public IEnumerator Reset()
	{
		yield return StartCoroutine(CreateEnvironment(false));
		yield return StartCoroutine(CoCreateDugeon());
	}

	KAgentZone CreateAgentZone(string path)
	{
		GameObject go = new GameObject(path);
		// Zones hang under m_goRoot so Clear can destroy them together. CreateEnvironment must
		// have run first.
		KUtil.AttachNodeIdentity(m_goRoot, go);
		KAgentZone zone = go.AddComponent<KAgentZone>();
		zone.Load(path);
		zone.CreateZone();
		zone.InitMapObject();
		m_agentZones.Add(zone);
		return zone;
	}

	//! 현재 층(KMapData)의 몬스터를 구역들에 나눠 준다. 보스는 마지막 구역에 나온다.
	public void InitAgentZone()
	{
		KMapData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetMapData(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber);
		int zoneCount = m_agentZones.Count;
		for(int i=0; i<zoneCount; i++)
		{
			KAgentZone zone = m_agentZones[i];
			if(null != data.m_monsterIndexs)
			{
				for(int j=0; j<data.m_monsterIndexs.Count; j++)
					zone.AddMonsterIndex(data.m_monsterIndexs[j]);
			}

			// Monsters split evenly and the last zone takes the remainder plus bosses. With
			// m_count 10 and 3 zones, that is 3, 3 and 4 plus bosses. With no zones the loop never
			// runs, so there is no division by zero.
			int count = data.m_count / zoneCount;
			if(i == zoneCount-1)
			{
				count = data.m_count - count * (zoneCount-1);
				if(null != data.m_bossIndexs)
				{
					for(int j=0; j<data.m_bossIndexs.Count; j++)
						zone.AddBossMonsterIndex(data.m_bossIndexs[j]);
				}
				count += zone.GetBossCount();
			}
			zone.SetMonsterCount(count);
		}
	}

	public KAgentZone GetCurrentAgentZone()
	{
		// Past the last zone this returns null. Next itself has no bound check.
		if(m_currentZoneIndex >= m_agentZones.Count)
			return null;
		return m_agentZones[m_currentZoneIndex];
	}

	//! 다음 구역으로
	public void Next()
	{
		m_currentZoneIndex++;
	}

	public Transform GetBallonTransform()
	{
		return m_tmBallon;
	}

	public Transform GetPetTransform(int index)
	{
		return m_tmPets[index];
	}

	public Transform GetPortalTransform()
	{
		return m_tmPortal;
	}

	public void Clear()
	{
		if(null != m_goRoot)
			Destroy(m_goRoot);
		// Destroy takes effect at frame end, but the reference is dropped now so a new root can be
		// made at once.
		m_goRoot = null;
		m_agentZones.Clear();
		m_currentZoneIndex = 0;
		m_tmBallon = null;
		m_tmPortal = null;
		m_tmPets.Clear();
	}
}
