/*
 * Owns every runtime actor in a scene: it builds the champion, mannequin, pets, mercenaries,
 * monsters, missiles and dropped items and money, ticks them each frame, answers proximity and
 * targeting queries, and destroys them. Awake must run first, since it creates the four root
 * objects that new actors are parented under and the lists every other method reads. Each created
 * actor is kept in its type list and in m_actors, which Clear uses to destroy everything at once.
 * The champion is held separately, lives in m_units alongside monsters, and is ticked on its own
 * before the other lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Singleton reached through KMonoSingletonGeneratable; other managers are reached the same way for
/// data, resources and game callbacks.
/// </summary>
public class KActorManager : KMonoSingletonGeneratable<KActorManager> {
	/// <summary>
	/// Friendly followers: pets and mercenaries both land here, and they are ticked and ordered but
	/// never searched by the enemy queries.
	/// </summary>
	public List<KUnit> m_mercenarys;
	/// <summary>
	/// Monsters plus the champion once CreateChampion or AddChampion has run; enemy searches work
	/// only on this list.
	/// </summary>
	public List<KUnit> m_units;
	public List<KMissile> m_missiles;
	public List<KDropItem> m_dropItems;
	public List<KDropMoney> m_dropMoneys;
	/// <summary>
	/// Drop items created with fake set to true; they are ticked but never picked up or swept by
	/// UpdateRemove.
	/// </summary>
	public List<KDropItem> m_vitualDropItems;
	/// <summary>
	/// Every created actor except the champion and mannequin; single-actor Remove methods do not
	/// take entries out of it.
	/// </summary>
	public List<KActor> m_actors;
	GameObject m_goRootChampion;
	GameObject m_goRootUnit;
	GameObject m_goRootMissile;
	GameObject m_goRootDropItem;
	KChampion m_champion = null;
	KMannequin m_mannequin = null;
	bool m_allDieEnemy = false;
	/// <summary>
	/// Next generated ID, shared by missiles, pets, mercenaries and monsters. Starting at 10001
	/// keeps it clear of the champion's fixed ID of 1; e.g. a monster then a missile get 10001 and
	/// 10002.
	/// </summary>
	int m_unitID = 10001;

	public KChampion Chamion{ get { return m_champion; } }
	public KMannequin Mannequin{ get { return m_mannequin; } }

	public void Awake() {
		m_goRootChampion = new GameObject("root_champion");
		m_goRootUnit = new GameObject("root_unit");
		m_goRootMissile = new GameObject("root_missile");
		m_goRootDropItem = new GameObject("root_dropitem");
		KUtil.AttachNodeIdentity(gameObject, m_goRootChampion);
		KUtil.AttachNodeIdentity(gameObject, m_goRootUnit);
		KUtil.AttachNodeIdentity(gameObject, m_goRootMissile);
		KUtil.AttachNodeIdentity(gameObject, m_goRootDropItem);
		m_mercenarys = new List<KUnit> ();
		m_units = new List<KUnit> ();
		m_missiles = new List<KMissile> ();
		m_dropItems = new List<KDropItem>();
        m_dropMoneys = new List<KDropMoney>();
        m_vitualDropItems = new List<KDropItem>();
        m_actors = new List<KActor>();
    }

	public bool Init() {
		return true;
	}

	/// <summary>
	/// Destroys every actor listed in m_actors, then empties all lists. The champion and mannequin
	/// are not in m_actors, so they survive, and m_champion still refers to the champion after it
	/// is dropped from m_units.
	/// </summary>
	public void Clear() {
		for( int i = 0; i < m_actors.Count; ++i) {
			KActor actor = m_actors[i];
			// Entries destroyed earlier through a Remove method remain in m_actors; Unity's
			// overloaded null comparison makes those destroyed components equal null, so they are
			// skipped here.
			if(null == actor) {
				continue;
			}
			NGUITools.Destroy(actor.gameObject);
		}
		m_actors.Clear();
		m_dropItems.Clear ();
        m_dropMoneys.Clear();
        m_vitualDropItems.Clear();
        m_missiles.Clear ();
		m_units.Clear ();
		m_mercenarys.Clear ();
	}

	/// <summary>
	/// Only units on a team other than the champion's are switched; m_champion must be set before
	/// this is called.
	/// </summary>
	public void SetMonsterRageMode( bool isRangeMode ) {
		for( int i = m_units.Count-1; i >= 0; --i ) {
			KUnit unit = m_units[i]; 
			if(unit.Team == m_champion.Team ) {
				continue;
			}
			unit.SetRageMode( isRangeMode );
		}
	}


	/// <summary>
	/// Per-frame update in a fixed order: champion, followers, units, missiles, drop items, money,
	/// virtual drops. Lists are walked from the end, so an actor that removes its own entry during
	/// Tick does not cause the next one to be skipped.
	/// </summary>
	public void Tick() {
		if( null != m_champion) {
			m_champion.Tick();
		}
		for( int i = m_mercenarys.Count-1; i >= 0; --i ) {
			KUnit unit = m_mercenarys[i]; 
			unit.Tick( );
		}
		// Starts true and is cleared by any living non-champion unit, so with no such units it
		// stays true; IsAllDieEnemy reports the value from the most recent Tick.
		m_allDieEnemy = true;
		for( int i = m_units.Count-1; i >= 0; --i ) {
			KUnit unit = m_units[i]; 
			// The champion sits in m_units but was already ticked above, so it is matched by ID
			// and skipped to avoid a second tick.
			if( null != m_champion && unit.ID == m_champion.ID ) {
				continue;
			}
			unit.Tick( );
			if( false == unit.IsDie() ) {
				m_allDieEnemy = false;
			}
		}


		for( int i = m_missiles.Count-1; i >= 0; --i ) {
			KMissile item = m_missiles[i]; 
			item.Tick( );
		}

		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i]; 
			item.Tick( );
        }
        for (int i = m_dropMoneys.Count - 1; i >= 0; --i) {
            KDropMoney item = m_dropMoneys[i];
            item.Tick();
        }
        for (int i = m_vitualDropItems.Count - 1; i >= 0; --i) {
            KDropItem item = m_vitualDropItems[i];
            item.Tick();
        }
    }

	/// <summary>
	/// Every non-champion unit in m_units that is patrolling or standing is pointed at the champion
	/// and told to trace it; units in other states are left alone, and no team check is made.
	/// </summary>
	public void Aggro() {
		for( int i = m_units.Count-1; i >= 0; --i ) {
			KUnit unit = m_units[i]; 
			if( unit.ID == m_champion.ID ) {
				continue;
			}
			if( unit.CurrentState == eUNIT_STATE.PATROL || unit.CurrentState == eUNIT_STATE.STAND ) {
				unit.TagetActor = m_champion;
				unit.SetNextState( eUNIT_STATE.TRACE );
			}
		}
	}

	/// <summary>
	/// Puts the kept champion back into m_units, e.g. after Clear emptied the list; nothing happens
	/// if no champion exists.
	/// </summary>
	public void AddChampion() {
		if(null != m_champion) {
			m_units.Add( m_champion );
		}
	}

	/// <summary>
	/// Sends one state to the champion, all units and all followers; when the champion is also in
	/// m_units it receives the call a second time there.
	/// </summary>
	public void SetNextStateAllUnit( eUNIT_STATE state ) {

		m_champion.SetNextState ( state );

		for( int i = m_units.Count-1; i >= 0; --i ) {
			KUnit unit = m_units[i]; 
			unit.SetNextState ( state );
		}
		for( int i = m_mercenarys.Count-1; i >= 0; --i ) {
			KUnit unit = m_mercenarys[i]; 
			unit.SetNextState ( state );
		}
	}

	/// <summary>
	/// Sweeps only m_dropItems: items reporting IsRemove are taken out of the list and their
	/// objects destroyed. Money and virtual drops are not checked.
	/// </summary>
	public void UpdateRemove( ) {
		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i];
			if( item.IsRemove()) {
				m_dropItems.RemoveAt( i );
				NGUITools.Destroy( item.gameObject);
			}
		}
	}

	/// <summary>
	/// Ticks regular drop items and then sweeps them, unlike Tick, which ticks them without
	/// sweeping.
	/// </summary>
	public void TickDropItem() {
		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i];
			item.Tick();
		}
		UpdateRemove ();
	}

	/// <summary>
	/// Linear search of m_units returning the first ID match or null; followers are not searched,
	/// and the champion is found by ID 1 only while it is in m_units.
	/// </summary>
	public KUnit GetUnit( int ID ) {
		for( int i = 0; i < m_units.Count; ++i ) {
			if (ID == m_units [i].ID) {
				return m_units [i];
			}
		}
		return null;
	}

    /// <summary>
    /// Builds a coin pickup under the drop root with a random yaw, a coin model and a flattened
    /// shadow, then registers it in m_dropMoneys and m_actors.
    /// </summary>
    public KDropMoney CreateDropMoney( Vector3 pos, int money ) {
        GameObject go = new GameObject("drop_money");
        KUtil.AttachNode(m_goRootDropItem, go);
        Transform tm = go.transform;
        tm.position = pos;
        tm.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360.0f), Vector3.up);
        KDropMoney dropMoney = go.AddComponent<KDropMoney>();
        dropMoney.m_money = money;

        GameObject goAvatar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("model/item_drop/coin_001");
        KAvatar avatar = goAvatar.AddComponent<KAvatar>();
        KUtil.AttachNodeIdentity ( go.gameObject, avatar.gameObject );

        GameObject goShadow = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/shadow");
        KUtil.AttachNodeIdentity ( go.gameObject, goShadow.gameObject );
        // The shadow is lifted slightly off the ground and halved on the X and Z axes.
        goShadow.transform.localPosition = new Vector3(0, 0.1f, 0);
        goShadow.transform.localScale = new Vector3(0.5f, 1, 0.5f);
        goShadow.AddComponent<KShadow>();

		dropMoney.Init ();

        m_dropMoneys.Add(dropMoney);
        m_actors.Add(dropMoney);

        KUtil.SetLayer ( go, LayerMask.NameToLayer( "IGNORE" ), true);

		return dropMoney;
	}

    /// <summary>
    /// Builds a drop using the model named by the drop data at index. With fake set the component
    /// is a KVirtualDropItem and goes to m_vitualDropItems; otherwise it is a KDropItem in
    /// m_dropItems. Both kinds go to m_actors.
    /// </summary>
    public KDropItem CreateDropItem(int index, Vector3 pos, bool fake = false) {
        GameObject go = new GameObject("drop_item");
		KUtil.AttachNode( m_goRootDropItem, go );
        Transform tm = go.transform;
        tm.position = pos;
        tm.rotation = Quaternion.AngleAxis(UnityEngine.Random.Range(0f, 360.0f), Vector3.up);
        KDropItem dropItem = null;
        
        if (fake) {
            dropItem = go.AddComponent<KVirtualDropItem>();
        } else {
            dropItem = go.AddComponent<KDropItem>();
        }

        KDropItemData dropItemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByIndex(index);

        GameObject goAvatar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("model/item_drop/{0}", dropItemData.m_fileName));
        KAvatar avatar = goAvatar.AddComponent<KAvatar>();
        KUtil.AttachNodeIdentity ( go.gameObject, avatar.gameObject );

        GameObject goShadow = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/shadow");
        KUtil.AttachNodeIdentity ( go.gameObject, goShadow.gameObject );
        goShadow.transform.localPosition = new Vector3(0, 0.1f, 0);
        goShadow.transform.localScale = new Vector3(0.5f, 1, 0.5f);
        goShadow.AddComponent<KShadow>();
        
		dropItem.Init ();
        if (fake) {
            m_vitualDropItems.Add(dropItem);
        } else {
            m_dropItems.Add(dropItem);
        }
        m_actors.Add(dropItem);

        KUtil.SetLayer ( go, LayerMask.NameToLayer( "IGNORE" ), true);

        return dropItem;
    }


	/// <summary>
	/// Creates a bare missile object with a fresh ID; no model is attached here, and callers set it
	/// up on the returned component.
	/// </summary>
	public KMissile CreateMissile(Vector3 pos, Quaternion rot) {
		GameObject go = new GameObject("missile");
		KUtil.AttachNode( m_goRootMissile, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		KMissile missile = go.AddComponent<KMissile>();
		missile.ID = m_unitID++;
		m_missiles.Add( missile );
		m_actors.Add( missile );
		return missile;
	}

	/// <summary>
	/// Builds a display copy of the player's champion from the KMy champion info, with equipped
	/// parts, on the RTT layer. It is held only in m_mannequin, so a second call replaces the
	/// reference without destroying the first copy.
	/// </summary>
	public KMannequin CreateMannequin(Vector3 pos, Quaternion rot)
	{
		GameObject go = new GameObject("mannequin");
		KUtil.AttachNode( m_goRootChampion, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		m_mannequin = go.AddComponent<KMannequin>();

		KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		KChampData championData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(champInfo.m_index);
		GameObject goAvatar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone (KString.Format ("model/{0}", championData.m_fileName));
		KAvatar avatar = goAvatar.AddComponent<KAvatar> ();
		KUtil.AttachNodeIdentity (m_mannequin.gameObject, avatar.gameObject);
		
		m_mannequin.SetModel (avatar);
		m_mannequin.Init();
		avatar.ChangeParts(champInfo.m_equipItems);

		KUtil.SetLayer (go, LayerMask.NameToLayer ("RTT"), true);
		return m_mannequin;
	}


	/// <summary>
	/// Builds the champion once; later calls only reposition the existing one and append it to
	/// m_units, ignoring champInfo.
	/// </summary>
	public KChampion CreateChampion(KChampionInfo champInfo, Vector3 pos, Quaternion rot) {
		if ( null != m_champion ) {
			m_champion.TM.position = pos;
			m_champion.TM.rotation = rot;
			m_units.Add (m_champion);
			return m_champion;
		}

		GameObject go = new GameObject("champion");
		KUtil.AttachNode( m_goRootChampion, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		m_champion = go.AddComponent<KChampion>();

		KChampData championData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(champInfo.m_index);
		GameObject goAvatar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone ( KString.Format( "model/{0}", championData.m_fileName ) );
		KUtil.AttachNodeIdentity ( m_champion.gameObject, goAvatar );
		KAvatar avatar = goAvatar.AddComponent<KAvatar>();
        avatar.Init();
        // Head-up HP bar and dizzy bar, each with its own colour; the bars are created before the
        // equipment parts are applied.
        avatar.CreateHPbar(KUtil.ConvertColor(255f, 197f, 26f), 2);
        avatar.CreateDizzyBar(KUtil.ConvertColor(26f, 141f, 255f));
        avatar.ChangeParts (champInfo.m_equipItems);

        GameObject goShadow = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone("etc/shadow");
		KUtil.AttachNodeIdentity ( m_champion.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition = new Vector3(0, 0.01f, 0);
		KShadow shadow = goShadow.AddComponent<KShadow>();
		// The shadow component is disabled from the start; the champion keeps a reference to it
		// through the Shadow property.
		shadow.enabled = false;

		// Fixed ID 1 and team RED; InitAbility runs before Init, so Init can rely on the ability
		// data for this index.
		m_champion.ID = 1;
		m_champion.Index = champInfo.m_index;
		m_champion.Shadow = shadow;
		m_champion.Avatar = avatar;
		m_champion.Team = eTEAM_TYPE.RED;
		m_champion.ChampionInfo = champInfo;
        m_champion.InitAbility( champInfo.m_index );

        m_champion.Init();

		m_units.Add (m_champion);
        KUtil.SetLayer(go, LayerMask.NameToLayer("UNIT"), true);

        return m_champion;
	}

	/// <summary>
	/// Builds a pet from pet data, scaled uniformly by the data's m_scale, following the current
	/// champion as Master (null if no champion exists yet). Pets are stored with mercenaries in
	/// m_mercenarys.
	/// </summary>
	public KPet CreatePet(int level, int index, Vector3 pos, Quaternion rot) {
		GameObject go = new GameObject("pet");
		KUtil.AttachNode( m_goRootUnit, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		KPet pet = go.AddComponent<KPet>();
		KPetData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData (index);
		string path = KString.Format("model/{0}", unitData.m_fileName);
		UnityEngine.Object res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( path );
		GameObject goAvatar = (GameObject)GameObject.Instantiate( res );
		KAvatar avatar = goAvatar.AddComponent<KAvatar>();
		KUtil.AttachNodeIdentity ( pet.gameObject, avatar.gameObject );

		avatar.gameObject.transform.localScale = new Vector3(unitData.m_scale, unitData.m_scale, unitData.m_scale);
		
		res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource("etc/shadow");
		GameObject goShadow = (GameObject)GameObject.Instantiate( res );
		KUtil.AttachNodeIdentity ( pet.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition = new Vector3(0, 0.01f, 0);
		KShadow shadow = goShadow.AddComponent<KShadow>();
		shadow.enabled = false;
		
		pet.Master = m_champion;
		pet.Shadow = shadow;
		pet.SetModel(avatar);
		pet.InitAbility( index );
		pet.Init();
		// Team and ID are assigned after Init, so Init runs while they still hold earlier values.
		pet.Team = eTEAM_TYPE.RED;
		pet.ID = m_unitID++;
		KUtil.SetLayer(go, LayerMask.NameToLayer("UNIT"), true);
		m_mercenarys.Add( pet );
		m_actors.Add( pet );
		return pet;
	}


	/// <summary>
	/// Like CreatePet but from mercenary data, with a red HP bar and without data scaling; the
	/// shadow object is also deactivated after setup.
	/// </summary>
	public KMercenary CreateMerenary ( int level, int index, Vector3 pos, Quaternion rot) {
		GameObject go = new GameObject("mercenary");
		KUtil.AttachNode( m_goRootUnit, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		KMercenary merenary = go.AddComponent<KMercenary>();
		KUnitData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMercenaryData (index);
		string path = KString.Format("model/{0}", unitData.m_fileName);
		UnityEngine.Object res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( path );
		GameObject goAvatar = (GameObject)GameObject.Instantiate( res );
		KAvatar avatar = goAvatar.AddComponent<KAvatar>();
		KUtil.AttachNodeIdentity ( merenary.gameObject, avatar.gameObject );
		
		avatar.CreateHPbar(Color.red, 2 );
		
		res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource("etc/shadow");
		GameObject goShadow = (GameObject)GameObject.Instantiate( res );
		KUtil.AttachNodeIdentity ( merenary.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition = new Vector3(0, 0.01f, 0);
		KShadow shadow = goShadow.AddComponent<KShadow>();
		shadow.enabled = false;
		
		merenary.Master = m_champion;
		merenary.Shadow = shadow;
		merenary.SetModel(avatar);

		merenary.InitAbility( index );
		merenary.Init();
		merenary.Team = eTEAM_TYPE.RED;
		merenary.ID = m_unitID++;
		goShadow.SetActive( false );
		KUtil.SetLayer(go, LayerMask.NameToLayer("UNIT"), true);
		m_mercenarys.Add( merenary );
		m_actors.Add( merenary );
		return merenary;
	}

	/// <summary>
	/// Builds an enemy on team BLUE. Level is set before InitAbility and Init, so both see it;
	/// grade then adjusts scale and shader before the HP bar is made at the data's head-up height.
	/// </summary>
	public KMonster CreateMonster(int level, int index, Vector3 pos, Quaternion rot, eUNIT_GRADE unitGrade ) {
		GameObject go = new GameObject("unit");
		KUtil.AttachNode( m_goRootUnit, go );
		Transform tm = go.transform;
		tm.position = pos;
		tm.rotation = rot;
		KMonster monster = go.AddComponent<KMonster>();
		KUnitData unitData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData (index);
		string path = KString.Format("model/{0}", unitData.m_fileName);
		UnityEngine.Object res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( path );
		GameObject goAvatar = (GameObject)GameObject.Instantiate( res );
		KAvatar avatar = goAvatar.AddComponent<KAvatar>();
		KUtil.AttachNodeIdentity ( monster.gameObject, avatar.gameObject );

		avatar.gameObject.transform.localScale = new Vector3(unitData.m_scale, unitData.m_scale, unitData.m_scale);
		res = KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource("etc/shadow");
		GameObject goShadow = (GameObject)GameObject.Instantiate( res );
		KUtil.AttachNodeIdentity ( monster.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition = new Vector3(0, 0.01f, 0);
		KShadow shadow = goShadow.AddComponent<KShadow>();
		shadow.enabled = false;

        monster.UnitGrade = unitGrade;
        monster.UnitData = unitData;
        monster.Shadow = shadow;
		monster.SetModel(avatar);
        monster.SetLevel(level);

		monster.InitAbility( index );

        monster.Init();

        monster.Team = eTEAM_TYPE.BLUE;
		monster.ID = m_unitID++;
		goShadow.SetActive( false );
		KUtil.SetLayer(go, LayerMask.NameToLayer("UNIT"), true);
		m_units.Add( monster );
		m_actors.Add( monster );

        // Destroy callback routed to the game manager, which presumably tracks enemy deaths.
        monster.DoDestory = KMonoSingletonGeneratable<KGameManager>.Instance.DestoryEnemy;
        avatar.SHADER.SetGradeShader(unitData.m_shaderType);

        // "n" in the data means no node to hide; any other name is searched for in the model and,
        // if found, deactivated.
        if (true == (unitData.m_hideNodeName != "n")) {
            var hideNode = KUtil.FindGameObjectByName(avatar.gameObject, unitData.m_hideNodeName);
            if (null != hideNode) hideNode.SetActive(false);
               
        }
            // SPECIAL only swaps the shader. UNIQUE and EPIC scale the model by 1.2 on top of the
            // data scale and both use the UNIQUE shader; e.g. m_scale 1.5 becomes 1.8. Other
            // grades keep the data shader set above.
            switch (unitGrade) {
                case eUNIT_GRADE.SPECIAL:
                    var scaleSpecial = avatar.gameObject.transform.localScale;
                    avatar.SHADER.SetGradeShader(eSHADER_TYPE.SPECIAL);
                    break;
                case eUNIT_GRADE.UNIQUE:
                    var scale = avatar.gameObject.transform.localScale;
                    scale *= 1.2f;
                    avatar.gameObject.transform.localScale = scale;                    
                    avatar.SHADER.SetGradeShader(eSHADER_TYPE.UNIQUE);
                    break;
                case eUNIT_GRADE.EPIC:
                    var scale2 = avatar.gameObject.transform.localScale;
                    scale2 *= 1.2f;
                    avatar.gameObject.transform.localScale = scale2;
                    avatar.SHADER.SetGradeShader(eSHADER_TYPE.UNIQUE);
                    break;
            
            }
                    
        avatar.CreateHPbar(Color.red, unitData.m_headupHeight);
		return monster;
	}

	/// <summary>
	/// Destroys the mannequin object; m_mannequin keeps the reference, so it must have been created
	/// first.
	/// </summary>
	public void RemoveManneguin() {
		NGUITools.Destroy( m_mannequin.gameObject );
	}

	/// <summary>
	/// Searches m_units, then m_mercenarys, and removes and destroys the first match. A unit found
	/// in neither list is not destroyed.
	/// </summary>
	public void RemoveUnit( KUnit unit ) {
		for( int i = m_units.Count-1; i >= 0; --i ) {
			KUnit item = m_units[i]; 
			if(item == unit) {
				m_units.RemoveAt ( i );
				NGUITools.Destroy( unit.gameObject);
				return;
			}
		}
		for( int i = m_mercenarys.Count-1; i >= 0; --i ) {
			KUnit item = m_mercenarys[i]; 
			if( item == unit ) {
				m_mercenarys.RemoveAt ( i );
				NGUITools.Destroy( unit.gameObject);
				return;
			}
		}
	}


	public void RemoveMissile( KMissile missile ) {
		for( int i = m_missiles.Count-1; i >= 0; --i ) {
			KMissile item = m_missiles[i]; 
			if(item == missile) {
				m_missiles.RemoveAt ( i );
				NGUITools.Destroy( missile.gameObject);
				return;
			}
		}
	}

	/// <summary>
	/// Checks regular drops first, then money, destroying only on a match. Virtual drops go through
	/// RemoveVirtualDropItem instead.
	/// </summary>
	public void RemoveDrop( KDropItem item ) {
		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem d = m_dropItems[i]; 
            if (d == item) {
				m_dropItems.RemoveAt ( i );
				NGUITools.Destroy( item.gameObject);
				return;
			}
		}

        for (int i = m_dropMoneys.Count - 1; i >= 0; --i) {
            KDropMoney d = m_dropMoneys[i];
            if (d == item) {
                m_dropMoneys.RemoveAt(i);
                NGUITools.Destroy(item.gameObject);
                return;
            }
        }
    }

    /// <summary>
    /// Destroys the object even if it was not in the list.
    /// </summary>
    public void RemoveVirtualDropItem(KVirtualDropItem item) {
        m_vitualDropItems.Remove(item);
        NGUITools.Destroy(item.gameObject);
    }

	/// <summary>
	/// Nearest pickable regular drop by squared distance. The starting bound of 1,000,000 squared
	/// means drops more than 1000 units away are never returned; null if none qualifies.
	/// </summary>
	public KDropItem FindNearDropItem( KUnit unit ) {
		float dist = 1000000.0f;
		KDropItem dropItem = null;

		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i]; 
			if ( !item.IsPossiblePickup ) {
				continue;
			}
			float d = Vector3.SqrMagnitude( item.transform.position - unit.transform.position );
			if ( d < dist ) {
				dist = d;
				dropItem = item;
			}
		}
		return dropItem;
	}
	
	/// <summary>
	/// Returns the champion only when it exists, can be hit, and is within the unit's sight
	/// distance, inclusive.
	/// </summary>
	public KChampion FindNearChampion( KUnit unit ) {
		if(null == m_champion ) {
			return null;
		}
		if( false == m_champion.IsPossibleHit() ) {
			return null;
		}
		if ( Vector3.Distance( m_champion.transform.position, unit.transform.position )  <= unit.Ablility.m_sightDistance) {
			return m_champion;
		}
		return null;
	}

	/// <summary>
	/// Collects every hittable unit of another team strictly inside distance, comparing squared
	/// values (distance 5 means squared distance under 25), then picks one uniformly. Random.Range
	/// with int bounds excludes the upper one, so every index up to Count - 1 can be chosen.
	/// </summary>
	public KUnit FindRandomEnemy( KUnit myUnit, float distance ) {
		List<KUnit> enemys = new List<KUnit>();
		for( int i = 0; i < m_units.Count; ++i ) {
			KUnit unit = m_units[i];
			if ( !unit.IsPossibleHit() ) {
				continue;
			}
			if ( myUnit.Team == unit.Team ) {
				continue;
			}
            
			float d = Vector3.SqrMagnitude( unit.transform.position - myUnit.transform.position );
			if ( d < distance * distance ) {
				enemys.Add( unit );
			}
		}


        if (enemys.Count > 0) {
			int index = UnityEngine.Random.Range(0, enemys.Count );
			return enemys[ index ];
		}

		return null;
	}


	/// <summary>
	/// Nearest hittable unit of another team, with the same 1000-unit cap as FindNearDropItem; the
	/// champion is a candidate for monsters while it is in m_units.
	/// </summary>
	public KUnit FindNearEnemey( KUnit myUnit ) {
		float dist = 1000000.0f;
		KUnit nearUnit = null;

		for( int i = 0; i < m_units.Count; ++i ) {
			KUnit unit = m_units[i];
			if ( !unit.IsPossibleHit() ) {
				continue;
			}
			if ( myUnit.Team == unit.Team ) {
				continue;
			}
			float d = Vector3.SqrMagnitude( unit.transform.position - myUnit.transform.position );
			if ( d < dist ) {
				dist = d;
				nearUnit = unit;
			}
		}

		return nearUnit;
	}


    /// <summary>
    /// Assigns every pickable coin to the unit regardless of distance.
    /// </summary>
    public void FindPossiblePickupMoney(KUnit myUnit) {

        for (int i = m_dropMoneys.Count - 1; i >= 0; --i) {
            KDropMoney item = m_dropMoneys[i];
            if (!item.IsPossiblePickup) {
                continue;
            }
            item.SetPickupUnit(myUnit);
        }
    }

    /// <summary>
    /// Only consumables whose index matches an entry in stackItems and lying within distance are
    /// assigned, so stackable items can be picked up without using a free slot.
    /// </summary>
    public void FindPossiblePickupStackItem( KUnit myUnit, float distance, List<KItem> stackItems ) {

		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i]; 
			if ( !item.IsPossiblePickup ) {
				continue;
			}
			if( item.Item.m_type == eITEM_TYPE.CONSUMABLE ) {
				bool isStackItem = false;
				for( int a = 0; a < stackItems.Count; ++a ) {
					if( item.Item.m_index == stackItems[a].m_index ) {
						isStackItem = true;
						break;
					}
				}
				if( isStackItem ) {
					if( KUtil.IsInsideDistance( item.transform.position, myUnit.transform.position, distance ) ) {
						item.SetPickupUnit( myUnit );
					}
				}
			}
		}
	}

	/// <summary>
	/// Assigns in-range pickable drops until slotCount runs out. Walking from the end favours the
	/// most recently created drops; e.g. slotCount 2 with three items in range assigns the last
	/// two.
	/// </summary>
	public void FindPossiblePickupItem( KUnit myUnit, float distance, int slotCount ) {
		for( int i = m_dropItems.Count-1; i >= 0; --i ) {
			KDropItem item = m_dropItems[i]; 
			if ( !item.IsPossiblePickup ) {
				continue;
			}
			if( KUtil.IsInsideDistance( item.transform.position, myUnit.transform.position, distance ) ) {
				if( slotCount > 0 ) {
					item.SetPickupUnit( myUnit );
					slotCount--;
				}
			}
		}
	}

	/// <summary>
	/// Value computed during the latest Tick; false until Tick has run once.
	/// </summary>
	public bool IsAllDieEnemy() {
		return m_allDieEnemy;
	}
}
