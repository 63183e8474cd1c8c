/*
 * Holds one map zone both as layout data and as scene objects, and spawns the units that play in
 * it. Save and Load move the layout (tiles, decorative objects, spots and two distances) to and
 * from a flat binary format. CreateZone then clones the tile and object prefabs and builds gate
 * and gen GameObjects from the spots. Play code asks for start and end gates and the current gen
 * point, all of which flip when m_reverse is set, and runs the spawning coroutines, each of which
 * uses up one gen point. SetMonsterCount and AddBossMonsterIndex copy their counts into the
 * KIOSystem singleton.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TypeDefine;
using StringBuilder = System.Text.StringBuilder;


public class KAgentZone : MonoBehaviour
{
	/// <summary>
	/// Format version written by Save. Load rejects a file whose version is greater than this, so
	/// files with an equal or lower version still load.
	/// </summary>
	private static readonly int VERSION = 1;
	/// <summary>
	/// Marker at the start of every zone file. Load decodes the same number of bytes and compares
	/// them with this before reading anything else.
	/// </summary>
	private static readonly string HEADER = "ZONE";

	/// <summary>
	/// Distances used as the local Z of the U and B child objects in CreateZone. GetDistU and
	/// GetDistB swap them when m_reverse is set.
	/// </summary>
	public float m_distU;
	public	float m_distB;

	/// <summary>
	/// When true, the start and end gates, the start and end spots, the two distances and the gen
	/// point order are all mirrored.
	/// </summary>
	public bool m_reverse = false;
	public bool m_active = false;
	public eZONE_STATE m_state;

	/// <summary>
	/// Remaining monster count. CreateMonsters subtracts each unit it spawns, and IsClear is true
	/// once the count drops below 1.
	/// </summary>
	public int m_monsterCount;
	public int m_currentSpotIndex = 0;
	public string m_minimapImagePath;

	/// <summary>
	/// Layout data filled by Load. CreateZone turns each entry into a cloned GameObject kept in
	/// m_goTiles or m_goObjects.
	/// </summary>
	public List<KMapObjectData> m_tileDatas = new List<KMapObjectData>();
	public List<KMapObjectData> m_objectDatas = new List<KMapObjectData>();
	public List<GameObject> m_goTiles = new List<GameObject>();
	public List<GameObject> m_goObjects = new List<GameObject>();

	public List<GameObject> m_goCreateTiles = new List<GameObject>();
	public List<GameObject> m_goCreateObjects = new List<GameObject>();

	/// <summary>
	/// Holds every spot in load order. AddSpotData also files each spot into m_gateSpots or
	/// m_monsterSpots by type, so the same KSpotData can sit in two lists.
	/// </summary>
	public List<KSpotData> m_spotDatas = new List<KSpotData>();

	/// <summary>
	/// Gate spots in the order they were added. Index 0 and index 1 serve as the two ends, so gate
	/// meaning depends on the order the spots were saved.
	/// </summary>
	public List<KSpotData> m_gateSpots = new List<KSpotData>();
	public List<KSpotData> m_monsterSpots = new List<KSpotData>();

	/// <summary>
	/// Gate and gen objects built by CreateZone, one per gate spot and monster spot in the same
	/// order. The spawning coroutines remove each gen point after they use it.
	/// </summary>
	public List<GameObject> m_goGates = new List<GameObject>();
	public List<GameObject> m_goGens = new List<GameObject>();
	public List<GameObject> m_goPaths = new List<GameObject>();
	/// <summary>
	/// Normal monster table indexes to pick from at random. Boss indexes are kept in their own list
	/// and are spawned only at the last gen point.
	/// </summary>
	public List<int> m_monsterIndexs = new List<int>();
	public List<int> m_bossMonsterIndexs = new List<int>();

	/// <summary>
	/// Compares with 1 rather than testing for 0, so a count pushed below zero still counts as
	/// clear.
	/// </summary>
	public bool IsClear()
	{
		if(m_monsterCount < 1)
			return true;
		return false;
	}

	public int GetBossCount()
	{
		return m_bossMonsterIndexs.Count;
	}

	/// <summary>
	/// Also pushes the new boss total to KIOSystem so that its count matches this list.
	/// </summary>
	public void AddBossMonsterIndex(int index)
	{
		m_bossMonsterIndexs.Add(index);
		KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentBossCount = m_bossMonsterIndexs.Count;
	}
	public void AddMonsterIndex(int index)
	{
		m_monsterIndexs.Add(index);
	}

	/// <summary>
	/// Picks uniformly from m_monsterIndexs, so an index added twice is twice as likely to be
	/// chosen. The list must not be empty.
	/// </summary>
	int GetRandomMonsterIndex()
	{
		int index =  UnityEngine.Random.Range(0,m_monsterIndexs.Count);
		int monsterIndex = m_monsterIndexs[index];
		return monsterIndex;
	}

	public void SetMonsterCount(int count)
	{
		m_monsterCount = count;
		KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMonsterCount = m_monsterCount;
	}


	public void AddPath(GameObject go)
	{
		m_goPaths.Add(go);
	}

	/// <summary>
	/// Empties the tile, object, gate-spot and monster-spot data lists that Load refills. The
	/// GameObject lists are left as they are.
	/// </summary>
	public void Clear()
	{
		m_tileDatas.Clear();
		m_objectDatas.Clear();
		m_gateSpots.Clear();
		m_monsterSpots.Clear();
	}


	/// <summary>
	/// Spawns the equipped pet just above the start gate, facing 135 degrees. It then moves every
	/// mercenary to that point with auto action off and runs Init on each. It ends at once if no
	/// pet is equipped, and it needs CreateZone to have built the gates first.
	/// </summary>
	public IEnumerator CreatePet()
	{
		
		W2MercenaryInfo petInfo = KMonoSingletonGeneratable<KMy>.Instance.User.GetEquipPet();
		if(petInfo == null)
			yield break;

		GameObject goStartGate = GetStartGate();
		Transform tmGate = goStartGate.transform;
		Vector3 pos = tmGate.position;
		// Lifts the spawn point slightly above the gate marker.
		pos.y += 0.06f;


		KMonoSingletonGeneratable<KActorManager>.Instance.CreatePet(petInfo.m_level,(int)petInfo.m_unitIndex,pos,Quaternion.Euler(0,135,0));
		for(int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; i++)
		{
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			unit.TM.position = pos;
			unit.Avatar.gameObject.transform.localPosition = new Vector3(0,-3,0);
			unit.TM.rotation = Quaternion.Euler(0, 135, 0);
			unit.AutoAction = false;
			unit.Init();
		}
		yield return null;

	}

	/// <summary>
	/// Creates the champion at the start gate and, when an end gate exists, gives it the end gate
	/// position through SetEndPosition. Mercenaries are then moved to the same point and facing,
	/// and their shadows are hidden.
	/// </summary>
	public IEnumerator CreateChampion()
	{
		
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;

		GameObject goStartGate = GetStartGate();
		GameObject goEndGate =  GetEndGate();
		Transform tmGate = goStartGate.transform;
		Vector3 pos = tmGate.position;
		pos.y += 0.06f;

		champ = KMonoSingletonGeneratable<KActorManager>.Instance.CreateChampion(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo,pos,Quaternion.identity);
		champ.TM.position = pos;
		// A zone with fewer than two gates has no end gate, so no end position is set in that
		// case.
		if(null != goEndGate)
			champ.SetEndPosition(goEndGate.transform.position);

		for(int i=0; i<KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; i++)
		{
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			unit.TM.position = pos;
			unit.Avatar.gameObject.transform.localPosition = new Vector3(0,-3,0);
			unit.TM.rotation = Quaternion.Euler(0, 135, 0);
			unit.Init();
			unit.Shadow.gameObject.SetActive(false);
		}
		yield return null;
	}

	/// <summary>
	/// Loads the model resource for each normal monster index through KResourceManager. The path is
	/// model/ followed by the table's file name.
	/// </summary>
	public IEnumerator LoadMonster()
	{
		for(int i=0; i<m_monsterIndexs.Count; i++)
		{
			int monIndex = m_monsterIndexs[i];
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(monIndex);
			string path = KString.Format("model/{0}",monData.m_fileName);
			KMonoSingletonGeneratable<KResourceManager>.Instance.Load(path);
		}
		yield return null;	
	}

	/// <summary>
	/// Spawns one tower floor at the current gen point: the floor's own boss if it has one, then
	/// extra bosses and minions drawn without repeats from the monster table. Each unit's HP,
	/// attack range and defense come from KUtil.GetPercentValue applied to the floor's value and
	/// the table's base stat. The gen point is removed at the end, so each call uses a new one.
	/// </summary>
	public IEnumerator CreateTowerMonsters(int floor)
	{
		KTowerData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetTowerData(floor);
		GameObject goGen = GetCurrentGenPoint();
		Vector3 genPos = goGen.transform.position;
		// Spawn spread: each unit lands within 2 units of the gen point on X and on Z, at the gen
		// point's Y.
		float randomRange = 2;
		int level = data.m_level;
		float x = genPos.x;
		float z = genPos.z;

		KEnemyAbilityByLevel abilityData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel(level);
		// A boss index of 0 means the floor has no fixed boss. Otherwise that boss stands exactly
		// on the gen point.
		if(data.m_bossIndex != 0)
		{
			int bossIndex = data.m_bossIndex;
			Vector3 pos = new Vector3(x, genPos.y, z);
			KMonster bossMonster = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level,bossIndex,pos,Quaternion.identity,eUNIT_GRADE.NORMAL);
			bossMonster.Avatar.gameObject.transform.localPosition = new Vector3(0f,50f,0f);
			bossMonster.SetNextState( eUNIT_STATE.READY);
			KUnitData bossMonData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(bossIndex);
			float bossHealth = data.m_health;
			bossMonster.Ablility.HP = KUtil.GetPercentValue(bossHealth,bossMonData.m_HP);
	
			float bossAttack = data.m_attack;
			bossMonster.Ablility.m_attackMinDamage = KUtil.GetPercentValue(bossAttack,bossMonData.m_minATK);
			bossMonster.Ablility.m_attackMaxDamage = KUtil.GetPercentValue(bossAttack,bossMonData.m_maxATK);


			float bossDefense = data.m_defense;
			bossMonster.Ablility.m_defense = KUtil.GetPercentValue(bossDefense,bossMonData.m_DEF);
			x = UnityEngine.Random.Range(genPos.x - randomRange,genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,genPos.z + randomRange);
		}

		// Splits the monster table into minion candidates (TOWER) and extra-boss candidates
		// (TOWER_BOSS). The floor's fixed boss is left out of the candidates, so it cannot be
		// spawned a second time.
		List<int> bossIndexs = new List<int>();
		List<int> monIndexs = new List<int>();

		//타워보스, 타워 쫄몹
		using(var it = KMonoSingletonGeneratable<KDataManager>.Instance.m_monDatas.GetEnumerator())
		{ 
			while(it.MoveNext())
			{
				var monData = it.Current.Value;
				if(monData.m_contentsType == eCONTENTS_TYPE.TOWER)
				{
					monIndexs.Add(monData.m_index);
				}
				else if(monData.m_contentsType == eCONTENTS_TYPE.TOWER_BOSS)
				{
					if(monData.m_index != data.m_bossIndex)
						bossIndexs.Add(monData.m_index);
				}
			}
		}

		//보스몹 몬스터 추가
		for(int i=0; i<data.m_addBossCount; i++)
		{
			// Each pick removes its index from the candidates, so extra bosses never repeat.
			// m_addBossCount must not exceed the number of candidates found.
			int index = UnityEngine.Random.Range(0,bossIndexs.Count);
			int monIndex = bossIndexs[index];
			bossIndexs.Remove(monIndex);

			x = UnityEngine.Random.Range(genPos.x - randomRange,genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,genPos.z + randomRange);
			Vector3 pos = new Vector3(x, genPos.y, z);
			KMonster bossMonster = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level,monIndex,pos,Quaternion.identity,eUNIT_GRADE.NORMAL);
			bossMonster.Avatar.gameObject.transform.localPosition = new Vector3(0f,50f,0f);
			bossMonster.SetNextState( eUNIT_STATE.READY);
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(monIndex);
			float bossHealth = data.m_health;
			bossMonster.Ablility.HP = KUtil.GetPercentValue(bossHealth,monData.m_HP);

			float bossAttack = data.m_attack;
			bossMonster.Ablility.m_attackMinDamage = KUtil.GetPercentValue(bossAttack,monData.m_minATK);
			bossMonster.Ablility.m_attackMaxDamage = KUtil.GetPercentValue(bossAttack,monData.m_maxATK);

			float bossDefense = data.m_defense;
			bossMonster.Ablility.m_defense = KUtil.GetPercentValue(bossDefense,monData.m_DEF);

			//추가 버프
			Dictionary<int, List<KBuffData>> addBuffDatas = new Dictionary<int, List<KBuffData>>();
			// The buff pool is rebuilt for each boss because the picks below remove entries from
			// it. Tower-flagged buffs are grouped by m_typeIndex, and each type is listed once in
			// randomBuffIndexs.
			List<int> randomBuffIndexs = new List<int>();

			using(var it = KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas.GetEnumerator())
			{
				while(it.MoveNext())
				{
					KBuffData buffData = it.Current.Value;
					if(buffData.m_isTower)
					{

						List<KBuffData> buffs;
						if(!addBuffDatas.TryGetValue(buffData.m_typeIndex, out buffs))
						{
							buffs = new List<KBuffData>();
							addBuffDatas.Add(buffData.m_typeIndex,buffs);
							randomBuffIndexs.Add(buffData.m_typeIndex);
						}
						buffs.Add(buffData);
					}
				}
			}

			// Each round takes one random type, drops it from both pool structures, and then
			// applies one random buff of that type, so a boss gets at most one buff per type.
			// Example: with types 3 and 7 and m_addBossBuffCount of 2, each type is used exactly
			// once.
			for(int j=0; j<data.m_addBossBuffCount; j++)
			{
				int bIndex = UnityEngine.Random.Range(0,randomBuffIndexs.Count);
		 		int index1 =	randomBuffIndexs[bIndex];
				randomBuffIndexs.Remove(index1);
				List<KBuffData> buffDatas;
				addBuffDatas.TryGetValue(index1, out buffDatas);
				addBuffDatas.Remove(index1);
				int dataIndex = UnityEngine.Random.Range(0,buffDatas.Count);
				KBuffData selectedBuff = buffDatas[dataIndex];
				buffDatas.Remove(selectedBuff);
				List<float> values = new List<float>();
				// Only nonzero values are passed, so the buff receives zero, one or two values.
				if(0 != selectedBuff.m_value1)  values.Add(selectedBuff.m_value1);
				if(0 != selectedBuff.m_value2)  values.Add(selectedBuff.m_value2);
				bossMonster.AgentBuff.AddBuff(selectedBuff.m_type, bossMonster, selectedBuff.m_duration, values);

				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}",selectedBuff.m_type));
			}
		}

		//쫄몹
		for(int j=0; j<data.m_minionCount; j++)
		{
			// Minions are drawn without repeats, like the extra bosses, so m_minionCount is
			// limited by the number of TOWER entries in the table.
			int index = UnityEngine.Random.Range(0,monIndexs.Count);
			int monIndex = monIndexs[index];
			monIndexs.Remove(monIndex);

			x = UnityEngine.Random.Range(genPos.x - randomRange,genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,genPos.z + randomRange);
			Vector3 pos = new Vector3(x, genPos.y, z);
			KMonster monster = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level,monIndex,pos,Quaternion.identity,eUNIT_GRADE.NORMAL);
			monster.Avatar.gameObject.transform.localPosition = new Vector3(0f,50f,0f);
			monster.SetNextState( eUNIT_STATE.READY);
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(monIndex);
			float health = data.m_health;
			monster.Ablility.HP = KUtil.GetPercentValue(health,monData.m_HP);

			float attack = data.m_attack;
			monster.Ablility.m_attackMinDamage = KUtil.GetPercentValue(attack,monData.m_minATK);
			monster.Ablility.m_attackMaxDamage = KUtil.GetPercentValue(attack,monData.m_maxATK);

			float defense = data.m_defense;
			monster.Ablility.m_defense = KUtil.GetPercentValue(defense,monData.m_DEF);


			//추가 버프
			Dictionary<int, List<KBuffData>> addBuffDatas = new Dictionary<int, List<KBuffData>>();
			// Minions draw from champion-flagged buffs, not from tower-flagged ones.
			List<int> randomBuffIndexs = new List<int>();

			using(var it = KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas.GetEnumerator())
			{
				while(it.MoveNext())
				{
					KBuffData buffData = it.Current.Value;
					if(buffData.m_isChampion)
					{
						
						List<KBuffData> buffs;
						if(!addBuffDatas.TryGetValue(buffData.m_typeIndex, out buffs))
						{
							buffs = new List<KBuffData>();
							addBuffDatas.Add(buffData.m_typeIndex,buffs);
							randomBuffIndexs.Add(buffData.m_typeIndex);
						}
						buffs.Add(buffData);
					}
				}
			}

			// Every minion receives exactly three buffs of three different types, so at least
			// three champion buff types must exist.
			for(int k=0; k<3; k++)
			{
				int bIndex = UnityEngine.Random.Range(0,randomBuffIndexs.Count);
				int index1 =	randomBuffIndexs[bIndex];
				randomBuffIndexs.Remove(index1);
				List<KBuffData> buffDatas;
				addBuffDatas.TryGetValue(index1, out buffDatas);
				addBuffDatas.Remove(index1);
				int dataIndex = UnityEngine.Random.Range(0,buffDatas.Count);
				KBuffData selectedBuff = buffDatas[dataIndex];
				buffDatas.Remove(selectedBuff);
				List<float> values = new List<float>();
				if(0 != selectedBuff.m_value1)  values.Add(selectedBuff.m_value1);
				if(0 != selectedBuff.m_value2)  values.Add(selectedBuff.m_value2);
				monster.AgentBuff.AddBuff(selectedBuff.m_type, monster, selectedBuff.m_duration, values);

				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}",selectedBuff.m_type));
			}

		}

		// Removes the used gen point, so the next call's GetCurrentGenPoint returns the following
		// one.
		m_goGens.Remove(goGen);
		yield return null;
	}



	//몬스터 Spawn
	public IEnumerator CreateMonsters()
	{
		// Monster level is the champion's current floor number.
		int level = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		GameObject goGen = GetCurrentGenPoint();
		Vector3 genPos = goGen.transform.position;

		int genCount = GetGenPointCount();
		
		// Integer division. The remainder carries over to later calls, because m_monsterCount is
		// reduced by the count actually spawned. At least one gen point must remain.
		int count = m_monsterCount/genCount;
		if(genCount == 1)
			count = m_monsterCount - m_bossMonsterIndexs.Count;
		

		float randomRange = 2;
		for(int i=0; i<count; i++)
		{
			float x = UnityEngine.Random.Range(genPos.x - randomRange,genPos.x + randomRange);
			float z = UnityEngine.Random.Range(genPos.z - randomRange,genPos.z + randomRange);
			Vector3 pos = new Vector3(x, genPos.y, z);
			W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KGameManager>.Instance.PopMonsterInfo();
			eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;
			// Grade comes from the next popped monster info when there is one. EPIC is turned into
			// NORMAL, and a missing info leaves the grade at NORMAL.
			if(null != monsterInfo)
				grade = (eUNIT_GRADE)monsterInfo.m_monsterType;
			if(grade == eUNIT_GRADE.EPIC)
				grade = eUNIT_GRADE.NORMAL;
		
			KMonster monster = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, GetRandomMonsterIndex(),pos, Quaternion.identity,grade);
			monster.UnitInfo = monsterInfo;
			monster.Avatar.gameObject.transform.localPosition = new Vector3(0f,50f,0f);

			monster.SetNextState( eUNIT_STATE.READY);
		}
		m_monsterCount -= count;
		// Bosses appear only when this is the last gen point, and they stand at its exact
		// position. Each boss takes a monster info, switches the BGM, disables the portal button
		// and shows a message.
		if(genCount == 1)
		{
			Vector3 pos = genPos;
			for(int i=0; i<m_bossMonsterIndexs.Count; i++)
			{
				W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KGameManager>.Instance.PopMonsterInfo();
				KMonster monster = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, m_bossMonsterIndexs[i], pos, Quaternion.identity,eUNIT_GRADE.NORMAL);
				monster.UnitInfo = monsterInfo;
				monster.Avatar.gameObject.transform.localPosition = new Vector3(0f,50f,0f);
				monster.SetNextState( eUNIT_STATE.READY);
				KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM("kblack_and_white");
				KMonoSingletonGeneratable<KSoundManager>.Instance.PauseBGM("kblack_and_white_1",false);
				m_monsterCount -= 1;
				KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false);
				KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage("보스 출현!!", "귀환 할 수 없습니다.");
			}
		}
		m_goGens.Remove(goGen);
		yield return null;
	}

	int GetGenPointCount()
	{
		return m_goGens.Count;
	}

	/// <summary>
	/// In normal order this uses the first remaining gen point, and in reverse order the last.
	/// Because spawners remove the point they used, repeated calls walk through the list from that
	/// end.
	/// </summary>
	public GameObject GetCurrentGenPoint()
	{
		if(m_reverse)
			return m_goGens[m_goGens.Count-1];
		return m_goGens[0];
	}

	public float GetDistU()
	{
		if(m_reverse)
			return m_distB;
		return m_distU;
	}
	public float GetDistB()
	{
		if(m_reverse)
			return m_distU;
		return m_distB;
	}

	/// <summary>
	/// Gate 0 is the start and gate 1 the end unless reversed. Reverse order needs at least two
	/// gates.
	/// </summary>
	public GameObject GetStartGate()
	{
		if(m_reverse)
			return m_goGates[1];
		return m_goGates[0];
	}
	/// <summary>
	/// Returns null when there are fewer than two gates, instead of indexing past the end of the
	/// list.
	/// </summary>
	public GameObject GetEndGate()
	{
		if(m_goGates.Count < 2)
			return null;
		if(m_reverse)
			return m_goGates[0];
		return m_goGates[1];
	}
	/// <summary>
	/// Uses the same swap as the gates but reads m_gateSpots, which needs two gate spots.
	/// </summary>
	public KSpotData GetStartSpot()
	{
		if(m_reverse)
			return m_gateSpots[1];
		return m_gateSpots[0];
	}
	public KSpotData GetEndSpot()
	{
		if(m_reverse)
			return m_gateSpots[0];
		return m_gateSpots[1];
	}

	/// <summary>
	/// Every new spot gets ID 0. GATE, START and GOAL share the gate list, and GEN and ENEMY share
	/// the monster list. Any other type is kept only in m_spotDatas.
	/// </summary>
	public KSpotData AddSpotData(eSPOT_TYPE type, Vector3 pos)
	{
		KSpotData spotData = new KSpotData();
		spotData.Init(0,type,pos);
		m_spotDatas.Add(spotData);
		switch(type)
		{
		case eSPOT_TYPE.GATE:
		case eSPOT_TYPE.START:
		case eSPOT_TYPE.GOAL:
			m_gateSpots.Add(spotData);
			break;
		case eSPOT_TYPE.GEN:
		case eSPOT_TYPE.ENEMY:
			m_monsterSpots.Add(spotData);
			break;
		}
		return spotData;
	}

	public void AddTileData(KMapObjectData data)
	{
		m_tileDatas.Add(data);
	}
	public void AddObjectData(KMapObjectData data)
	{
		m_objectDatas.Add(data);
	}


	/// <summary>
	/// Writes the zone in the byte layout that Load reads. Order: HEADER, an int32 version, the
	/// length-prefixed minimap path, distU and distB as floats, then tile, object and spot counts,
	/// each followed by its records. A tile or object record is a length-prefixed file name and
	/// shader name followed by six floats for position and rotation. A spot is an ID, a type and
	/// three position floats. Numbers use BitConverter's machine byte order. Returns false only for
	/// an empty path.
	/// </summary>
	public bool Save(string path)
	{
		if(string.IsNullOrEmpty(path))
			return false;
		FileStream fs = new FileStream(path,FileMode.Create);
		if (fs == null)
		{
			return false;
		}
	
		byte[] buf = Encoding.Default.GetBytes(HEADER);
		fs.Write(buf,0,buf.Length);

		//version
		fs.Write(BitConverter.GetBytes(VERSION),0,4);

		//minimap image
		fs.Write(BitConverter.GetBytes(m_minimapImagePath.Length),0,4);
		// Strings are encoded with Encoding.Default, which matches the decoding in Load.
		byte[] str = Encoding.Default.GetBytes(m_minimapImagePath);
	
		fs.Write(str,0,str.Length);
		
		
		//distance
		fs.Write(BitConverter.GetBytes(m_distU),0,4);
		fs.Write(BitConverter.GetBytes(m_distB),0,4);

		//지형 데이터
		//패널 타일
		int count = m_tileDatas.Count;
		fs.Write(BitConverter.GetBytes(count),0,4);

		for(int i=0; i<m_tileDatas.Count; i++)
		{

			KMapObjectData data  = m_tileDatas[i];
			fs.Write(BitConverter.GetBytes(data.m_fileName.Length),0,4);
			byte[] fileName = Encoding.Default.GetBytes(data.m_fileName);
			fs.Write(fileName,0,fileName.Length);



			fs.Write(BitConverter.GetBytes(data.m_shaderName.Length),0,4);
			fileName = Encoding.Default.GetBytes(data.m_shaderName);
			fs.Write(fileName,0,fileName.Length);

			fs.Write(BitConverter.GetBytes(data.m_pos.x),0,4);
			fs.Write(BitConverter.GetBytes(data.m_pos.y),0,4);
			fs.Write(BitConverter.GetBytes(data.m_pos.z),0,4);
			
			fs.Write(BitConverter.GetBytes(data.m_rot.x),0,4);
			fs.Write(BitConverter.GetBytes(data.m_rot.y),0,4);
			fs.Write(BitConverter.GetBytes(data.m_rot.z),0,4);
		}

		//오브젝트 (풀, 나무, 꽃)
		fs.Write(BitConverter.GetBytes(m_objectDatas.Count),0,4);
		for(int i=0; i<m_objectDatas.Count; i++)
		{
			KMapObjectData data  = m_objectDatas[i];
			fs.Write(BitConverter.GetBytes(data.m_fileName.Length),0,4);
			byte[] fileName = Encoding.Default.GetBytes(data.m_fileName);
			fs.Write(fileName,0,fileName.Length);
			
			
			
			fs.Write(BitConverter.GetBytes(data.m_shaderName.Length),0,4);
			fileName = Encoding.Default.GetBytes(data.m_shaderName);
			fs.Write(fileName,0,fileName.Length);
			
			fs.Write(BitConverter.GetBytes(data.m_pos.x),0,4);
			fs.Write(BitConverter.GetBytes(data.m_pos.y),0,4);
			fs.Write(BitConverter.GetBytes(data.m_pos.z),0,4);
			
			fs.Write(BitConverter.GetBytes(data.m_rot.x),0,4);
			fs.Write(BitConverter.GetBytes(data.m_rot.y),0,4);
			fs.Write(BitConverter.GetBytes(data.m_rot.z),0,4);
		}
	

		//spot
		int spotCount = m_spotDatas.Count;
		// Spots are written from m_spotDatas, so every spot type is saved, not only gates and
		// gens.
		fs.Write(BitConverter.GetBytes(spotCount),0,4);
		for(int i=0; i<m_spotDatas.Count; i++)
		{
			KSpotData monData = m_spotDatas[i];
			fs.Write(BitConverter.GetBytes(monData.m_ID),0,4);
			fs.Write(BitConverter.GetBytes((int)monData.m_type),0,4);

			fs.Write(BitConverter.GetBytes(monData.m_pos.x),0,4);
			fs.Write(BitConverter.GetBytes(monData.m_pos.y),0,4);
			fs.Write(BitConverter.GetBytes(monData.m_pos.z),0,4);
		}
		fs.Close();
		return true;
	}

	/// <summary>
	/// Reads the layout that Save writes into the data lists; nothing is instantiated until
	/// CreateZone runs. In play mode the path is a Resources path to a TextAsset; in the editor it
	/// is a file path. Returns false for an empty path or buffer, a wrong header or a newer
	/// version. With isLoadImage false, the minimap path is not stored, but its bytes are still
	/// skipped.
	/// </summary>
	public bool Load(string path , bool isLoadImage = true)
	{
		if(string.IsNullOrEmpty(path))
			return false;
		byte[] buf = null;
		
		if(Application.isPlaying)
		{
			// The asset must come back as a TextAsset, whose bytes hold the binary zone.
			TextAsset txt = Resources.Load(path) as TextAsset;
			buf = txt.bytes;
		}
		else
		{
			FileStream fs = new FileStream(path,FileMode.Open);
			if (fs == null)
			{
				return false;
			}
			buf = new byte[fs.Length];
			fs.Read(buf,0,(int)fs.Length);
			fs.Close();
		}
		
		if(buf == null)
			return false;
		if(buf.Length == 0)
			return false;
	

		// Clearing happens only after the buffer checks. An empty buffer leaves the old data in
		// place, while a bad header or version returns false with the lists already emptied.
		Clear();
		
		// Cursor into buf. Each field read advances it by that field's byte size, so reads must
		// follow Save's write order exactly.
		int offset = 0;
		
		//header
		int headerLen = Encoding.Default.GetByteCount(HEADER);
		string header = Encoding.Default.GetString(buf,offset,headerLen);
		offset += headerLen;

		if(!header.Equals(HEADER))
			return false;

		//version
		int version = BitConverter.ToInt32(buf,offset);
		offset += 4;
		// Any version up to the current one passes, and everything after this is read the same way
		// for all versions.
		if(version > VERSION)
			return false;


		//minimapImage
		{
			int len  = BitConverter.ToInt32(buf,offset);
			offset += 4;
			if(isLoadImage)
				m_minimapImagePath = Encoding.Default.GetString(buf,offset,len);
			offset += len;
		}

		
		//distance
		m_distU = BitConverter.ToSingle(buf,offset);
		offset += 4;
		m_distB = BitConverter.ToSingle(buf,offset);
		offset += 4;


		//지형 데이터
		//타일
		int tileCount = BitConverter.ToInt32(buf,offset);
		offset += 4;
		for(int i=0; i<tileCount; i++)
		{
			
			int fileNameLen  = BitConverter.ToInt32(buf,offset);
			offset += 4;
			string tileFileName = Encoding.Default.GetString(buf,offset,fileNameLen);
			offset += fileNameLen;
			
			fileNameLen  = BitConverter.ToInt32(buf,offset);
			offset += 4;
			string shaderName = Encoding.Default.GetString(buf,offset,fileNameLen);
			offset += fileNameLen;
			
			Vector3 tilePos = Vector3.zero;
			Vector3 tileRot = Vector3.zero;
			tilePos.x = BitConverter.ToSingle(buf,offset);
			offset += 4;
			tilePos.y = BitConverter.ToSingle(buf,offset);
			offset += 4;
			tilePos.z = BitConverter.ToSingle(buf,offset);
			offset += 4;
			
			tileRot.x = BitConverter.ToSingle(buf,offset);
			offset += 4;
			tileRot.y = BitConverter.ToSingle(buf,offset);
			offset += 4;
			tileRot.z = BitConverter.ToSingle(buf,offset);
			offset += 4;
			// Tiles go through AddZoneObject, while objects below build their KMapObjectData
			// inline. Both end up as KMapObjectData in their own lists.
			AddZoneObject(tileFileName,shaderName, tilePos,tileRot);
		}

		//오브젝트(풀, 나무, 꽃)
		int objectCount = BitConverter.ToInt32(buf,offset);
		offset += 4;
		for(int i=0; i<objectCount; i++)
		{
			
			int fileNameLen  = BitConverter.ToInt32(buf,offset);
			offset += 4;
			string objectFileName = Encoding.Default.GetString(buf,offset,fileNameLen);
			offset += fileNameLen;
			
			fileNameLen  = BitConverter.ToInt32(buf,offset);
			offset += 4;
			string shaderName = Encoding.Default.GetString(buf,offset,fileNameLen);
			offset += fileNameLen;
			
			Vector3 objectPos = Vector3.zero;
			Vector3 objectRot = Vector3.zero;
			objectPos.x = BitConverter.ToSingle(buf,offset);
			offset += 4;
			objectPos.y = BitConverter.ToSingle(buf,offset);
			offset += 4;
			objectPos.z = BitConverter.ToSingle(buf,offset);
			offset += 4;
			
			objectRot.x = BitConverter.ToSingle(buf,offset);
			offset += 4;
			objectRot.y = BitConverter.ToSingle(buf,offset);
			offset += 4;
			objectRot.z = BitConverter.ToSingle(buf,offset);
			offset += 4;
			KMapObjectData objectData = new KMapObjectData();
			objectData.Init(objectFileName, shaderName, objectPos, objectRot);
			AddObjectData(objectData);
		}


		//spot
		int spotCount = BitConverter.ToInt32(buf,offset);
		offset += 4;
		for(int i=0; i<spotCount; i++)
		{
			// The stored ID is read only to advance the cursor; AddSpotData assigns its own ID.
			int spotID = BitConverter.ToInt32(buf,offset);
			offset += 4;
			eSPOT_TYPE type = (eSPOT_TYPE)BitConverter.ToInt32(buf,offset);
			offset += 4;

			Vector3 pos = Vector3.zero;
			pos.x = BitConverter.ToSingle(buf,offset);
			offset += 4;
			pos.y = BitConverter.ToSingle(buf,offset);
			offset += 4;
			pos.z = BitConverter.ToSingle(buf,offset);
			offset += 4;

			KSpotData monData = AddSpotData(type,pos);
		}

		return true;
	}


	void AddZoneObject(string name,string shaderName, Vector3 pos, Vector3 rot)
	{

		KMapObjectData data = new KMapObjectData();
		data.Init(name,shaderName,pos,rot);
		AddTileData(data);

	}

	/// <summary>
	/// Adds a KMapObject to each tile, path and object GameObject, with -30 for tiles and paths and
	/// 50 for objects. Call it after CreateZone has filled these lists.
	/// </summary>
	public void InitMapObject()
	{
		for(int i=0; i<m_goTiles.Count; i++)
		{
			GameObject go = m_goTiles[i];
			KMapObject triple = go.AddComponent<KMapObject>();
			triple.Init(-30);
		}
		
		for(int i=0; i<m_goPaths.Count; i++)
		{
			GameObject go = m_goPaths[i];
			KMapObject triple = go.AddComponent<KMapObject>();
			triple.Init(-30);
		}

		for(int i=0; i<m_goObjects.Count; i++)		 
		{
			GameObject go = m_goObjects[i];
			KMapObject triple = go.AddComponent<KMapObject>();
			triple.Init(50);
		}
	}

	public void ActiveGenerate()
	{

	}

	/// <summary>
	/// Instantiates the loaded layout under this GameObject. Clones come from bg/geoms/ plus each
	/// file name, and names that return no clone are skipped. It then adds the U and B distance
	/// markers and one gate or gen object per gate or monster spot. Tiles are moved to layer BG,
	/// and objects get a KSpring if they lack one.
	/// </summary>
	public void CreateZone()
	{
		for(int i=0; i<m_tileDatas.Count; i++)
		{

			KMapObjectData data  = m_tileDatas[i];

			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("bg/geoms/{0}",data.m_fileName));
			if(null == go)
				continue;

			Transform gt = go.transform;
			gt.position = data.m_pos;
			gt.rotation = Quaternion.Euler(data.m_rot);

			MeshRenderer mr =  go.GetComponentInChildren<MeshRenderer>();

			KUtil.AttachNode(gameObject,go);
			KUtil.SetLayer(go,LayerMask.NameToLayer("BG"),true);
			m_goTiles.Add(go);
		}
		for(int i=0; i<m_objectDatas.Count; i++)
		{
			
			KMapObjectData data  = m_objectDatas[i];
			GameObject go = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("bg/geoms/{0}",data.m_fileName));
			if(null == go)
				continue;
			
			Transform gt = go.transform;
			gt.position = data.m_pos;
			gt.rotation = Quaternion.Euler(data.m_rot);
			
			MeshRenderer mr =  go.GetComponentInChildren<MeshRenderer>();
			KUtil.AttachNode(gameObject,go);

			KSpring spring = go.GetComponent<KSpring>();
			if(null == spring)
				go.AddComponent<KSpring>();
			m_goObjects.Add(go);
		}
		
		GameObject goUDir = new GameObject("U");
		KUtil.AttachNodeIdentity(gameObject,goUDir);
		// The markers lie on this zone's local Z axis at the stored distances.
		goUDir.transform.localPosition = new Vector3(0, 0, m_distU);
		
		
		GameObject goBDir = new GameObject("B");
		KUtil.AttachNodeIdentity(gameObject,goBDir);
		goBDir.transform.localPosition = new Vector3(0, 0, m_distB);
		
		for(int i=0; i<m_gateSpots.Count; i++)
		{
			GameObject goGate = new GameObject("gate");
			KUtil.AttachNodeIdentity(gameObject,goGate);
			// Spot positions are used as local positions under the zone, so moving the zone moves
			// the gates and gens with it.
			goGate.transform.localPosition = m_gateSpots[i].m_pos;
			m_goGates.Add(goGate);
		}

		for(int i=0; i<m_monsterSpots.Count; i++)
		{
			GameObject goGen = new GameObject("gen");
			KUtil.AttachNodeIdentity(gameObject,goGen);
			goGen.transform.localPosition =  m_monsterSpots[i].m_pos;
			m_goGens.Add(goGen);
		}
	}
	
	

	
	
	/// <summary>
	/// Turns tiles, paths and objects on or off. Gates and gens are not touched.
	/// </summary>
	public void SetVisible(bool visible)
	{
		for(int i=0; i<m_goTiles.Count; i++)
		{
			GameObject go = m_goTiles[i];
			go.SetActive(visible);
		}
		for(int i=0; i<m_goPaths.Count; i++)
		{
			GameObject go = m_goPaths[i];
			go.SetActive(visible);
		}
		for(int i=0; i<m_goObjects.Count; i++)		 
		{
			GameObject go = m_goObjects[i];
			go.SetActive(visible);
		}
	}
	
	
	//만들어질 때, FX 실행
	public IEnumerator CoFx()
	{
		for(int i=0; i<m_goTiles.Count; i++)
		{
			GameObject go = m_goTiles[i];
			go.SetActive(true);
			Transform goT = go.transform;
			Vector3 pos = goT.position;
			goT.position = new Vector3(pos.x,pos.y-30,pos.z);
			goT.localScale = new Vector3(0.01f,0.01f,0.01f);
			float duration = UnityEngine.Random.Range(1f,2f);
			iTween.MoveTo(go, iTween.Hash("position", pos,"time", duration,"easetype", iTween.EaseType.easeInOutQuart));
			iTween.ScaleTo(go, iTween.Hash("scale" , Vector3.one,"time", duration,"easetype", iTween.EaseType.easeInOutQuart));
		}

		for(int i=0; i<m_goObjects.Count; i++)
		{
			GameObject go = m_goObjects[i];
			go.SetActive(true);
			Transform goT = go.transform;
			Vector3 pos = goT.position;
			Vector3 targetPos = new Vector3(pos.x,pos.y+KSpring.SPRING_HEIGHT,pos.z);
			goT.position = new Vector3(pos.x,pos.y+50,pos.z);
			float duration = UnityEngine.Random.Range(1f,2f);
			// oncompletetarget sends the Spring message to the object itself when the move ends.
			iTween.MoveTo(go, iTween.Hash("position", targetPos,"time", duration,"delay", 0.5f,"easetype", iTween.EaseType.easeInCubic,"oncomplete","Spring","oncompletetarget",go));
		}


		int count = 0;
		while(count < 10)
		{
			yield return null;
			count ++;
		}
	}
	
}
