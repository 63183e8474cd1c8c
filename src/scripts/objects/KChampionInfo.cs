using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Champion progression, inventory and equipment state.
/// </summary>
public class KChampionInfo
{
    public ulong m_ID = 0;
    public int m_index = 0;
    public int m_animationIndex = 0;
    public int m_level;
    public long m_totalExp = 0;
    public long m_exp = 0;
    public long m_getExp = 0;
    public int m_getGold = 0;

	public TypeDefine.HeroStatus m_status;
	public int m_remainStatCount = 0;
    public int m_usedStatCount = 0;
    
    public int m_difficulty = 0;
    public int m_maxBagCount = 0;
    public int m_bagSlotCount = 0;
    public int m_pickupGold = 0;

    public int m_actIndex;
    public int m_portalFloor;
    public int m_floorNumber;
    public int m_clearFloorNumber = 0;

    public int m_currentFloor = 0;
    public int m_challengeTowerFloor = 0;
    public int m_challengeTowerRewardFloor = 0;

    /// <summary>
    /// Twelve slots give 20000, and each extra slot adds 10000; for example, 18 slots give 80000.
    /// Fewer than 10 slots make the cap negative.
    /// </summary>
    public int MaxSupplyGold
    {
        get
        {
            int over = m_bagSlotCount - 12;
            int maxSupply = 20000 + 10000 * over;
            return maxSupply;
        }
    }

    /// <summary>
    /// Write-only setter that also derives the bag count by rounding up. For example, 13 slots at 6
    /// per bag give 3 bags.
    /// </summary>
    public int BagSlotCount
    {
        set
        {
            m_bagSlotCount = value;
            m_maxBagCount = Mathf.CeilToInt((float)m_bagSlotCount / (float)DEFINE.BAG_SLOT_MAX_COUNT);
        }
    }

    /// <summary>
    /// m_level must be set first. Exp within the level is the total minus GetExp(m_level - 1), and
    /// level 1 reads GetExp(0).
    /// </summary>
    public long EXP
    {
        set
        {
            m_totalExp = value;
            var expData = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(m_level - 1);
            m_exp = m_totalExp - expData;
        }
    }

    public Dictionary<eITEM_CATEGORY, long> m_enchantLevels = new Dictionary<eITEM_CATEGORY, long>();
    public Dictionary<eITEM_SLOT, KItem> m_equipItems = new Dictionary<eITEM_SLOT, KItem>();
    public List<KItem> m_inventory = new List<KItem>();
    public List<KItem> m_floorInventory = new List<KItem>();
    public List<KItem> m_stackItems = new List<KItem>();
    public List<KItem> m_pickupItems = new List<KItem>();
    public Dictionary<int, int> m_equipPets = new Dictionary<int, int>();

    public TypeDefine.MonsterKillInfo m_monsterKillInfo = new TypeDefine.MonsterKillInfo();

    #region Public Functions
    /// <summary>
    /// The cap is read from the KMy singleton's champion, not from this instance's slot count.
    /// </summary>
    public void PickupGold(int money)
    {
        m_pickupGold += money;
        if (m_pickupGold >= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.MaxSupplyGold)
        {
            m_pickupGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.MaxSupplyGold;
        }
    }

    public System.Action DoAddBag;

    public void ClearInventory()
    {
        m_inventory.Clear();
        m_stackItems.Clear();
    }

    /// <summary>
    /// Removes only the first item with the ID and does nothing when none matches.
    /// </summary>
    public void RemoveInventory(ulong itemID)
    {
        for (int i = 0; i < m_inventory.Count; ++i)
        {
            if (m_inventory[i].m_ID == itemID)
            {
                var tempItem = m_inventory[i];
                m_inventory.Remove(tempItem);
                return;
            }
        }
    }

    public KItem GetItemByItemIndex(int index)
    {
        for (int i = 0; i < m_inventory.Count; ++i)
        {
            var item = m_inventory[i];
            if (item.m_index == index)
            {
                return item;
            }
        }
        return null;
    }

    public KItem GetItemByItemID(ulong ID)
    {
        for (int i = 0; i < m_inventory.Count; ++i)
        {
            var item = m_inventory[i];
            if (item.m_ID == ID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Can be negative, because AddInventory does not check capacity.
    /// </summary>
    public int GetBagSlotRemainCount()
    {
        int currentItemCount = m_inventory.Count;
        return (m_bagSlotCount - currentItemCount);
    }

    /// <summary>
    /// Returns the live list, so changes made by callers affect this champion.
    /// </summary>
    public List<KItem> GetInventoryStackItem()
    {
        return (this.m_stackItems);
    }

    public bool IsPossiblePickupItem()
    {
        int currentItemCount = m_inventory.Count;
        if (currentItemCount >= m_bagSlotCount)
        {
            return (false);
        }

        return (true);
    }

    public void ClearFloorAcquireItem()
    {
        m_floorInventory.Clear();
    }


    /// <summary>
    /// A category that was never set reads as level 1, while a stored 0 reads as 0.
    /// </summary>
    public long GetEnchantLevel(eITEM_CATEGORY category)
    {
        long level = 0;
        if (m_enchantLevels.TryGetValue(category, out level))
        {
            return level;
        }
        return 1;
    }

    /// <summary>
    /// Behaves as an overwrite: after this call, the category holds level whether or not it
    /// existed.
    /// </summary>
    public void SetEnchantLevel(eITEM_CATEGORY category, long level)
    {
        long oldLevel = 0;
        if (m_enchantLevels.TryGetValue(category, out oldLevel))
        {
            m_enchantLevels.Remove(category);
            m_enchantLevels.Add(category, level);
            return;
        }
        m_enchantLevels.Add(category, level);
    }

    /// <summary>
    /// Stores a shallow copy with count 1. Reference fields stay shared with the original item.
    /// </summary>
    public void AddFloorAcquireItem( KItem originItem)
    {
        KItem item = (KItem)originItem.ShallowCopy();
        item.m_count = 1;
        m_floorInventory.Add(item);
    }

    /// <summary>
    /// Null is ignored, and an ID already present is not added twice. m_equiped is still cleared on
    /// the passed item. Capacity is not checked here.
    /// </summary>
    public void AddInventory(KItem item)
    {
        if (item == null)
        {
            return;
        }

        item.m_equiped = false;
        KItem tempItem = GetItemByItemID(item.m_ID);
        if (tempItem == null)
        {
            m_inventory.Add(item);
        }
    }

    /// <summary>
    /// The floor copy is taken before identify and count are changed, so it keeps the item's
    /// original identify flag. The full message shows only when this add fills the bag exactly.
    /// Duplicate IDs are not checked here.
    /// </summary>
    public bool AddBag(KItem item)
    {
        if (m_inventory.Count >= m_bagSlotCount)
        {
            return (false);
        }

        this.AddFloorAcquireItem(item);

        if (item.m_type == eITEM_TYPE.CONSUMABLE)
        {
            item.m_identify = true;
        }
        item.m_count = 1;

        m_inventory.Add(item);

        if (m_inventory.Count == m_bagSlotCount)
        {
            KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, "가방이 가득 찼습니다");
        }

        if (DoAddBag != null)
        {
            DoAddBag();
        }

        return true;
    }

    /// <summary>
    /// Returns the displaced item, or null if the slot was empty. For the weapon slot, the item's
    /// data must be a KWeaponItemData, or the cast throws. Its action index then replaces m_index.
    /// </summary>
    public KItem Equip(eITEM_SLOT slot, KItem item)
    {
        KItem tempItem = null;
        if (m_equipItems.TryGetValue(slot, out tempItem))
        {
            m_equipItems.Remove(slot);
        }
        m_equipItems.Add(slot, item);

        if (slot == eITEM_SLOT.WEAPON)
        {
            KWeaponItemData data = (KWeaponItemData)KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
            m_index = data.m_actionIndex;
        }

        return (tempItem);
    }

    /// <summary>
    /// Entries with null m_data are skipped, even when their ID matches.
    /// </summary>
    public bool IsEquipedItem(ulong itemID)
    {
        var etitem = m_equipItems.GetEnumerator();
        while (etitem.MoveNext())
        {
            KItem item = etitem.Current.Value;
            if (item.m_data == null)
            {
                continue;
            }

            if (item.m_ID == itemID)
            {
                return true;
            }
        }
        return false;
    }

    public KItem GetEquipWeaponItem()
    {
        KItem item = null;
        m_equipItems.TryGetValue(eITEM_SLOT.WEAPON, out item);
        return (item);
    }

	/// <summary>
	/// Unlike IsEquipedItem, this does not skip entries with null m_data.
	/// </summary>
	public KItem GetEquipItem(ulong itemID)
	{
        var etitem = m_equipItems.GetEnumerator();
        while (etitem.MoveNext())
        {
			KItem item = etitem.Current.Value;
			if (item.m_ID == itemID)
			{
				return (item);
			}
		}
		return null;
	}

    /// <summary>
    /// Counts equipped items whose data set index equals setIndex; entries with null m_data are
    /// skipped.
    /// </summary>
    public int GetEquipSetItemCount(int setIndex, int itemIndex)
    {
        var etitem = m_equipItems.GetEnumerator();
        int setCount = 0;
        while (etitem.MoveNext())
        {
            KItem item = etitem.Current.Value;
            if (item.m_data == null)
            {
                continue;
            }

            if (item.m_data.m_setIndex == setIndex)
            {
                setCount++;
            }
        }

        return setCount;
    }

    /// <summary>
    /// The bonus percent is added first, then the package multiplier is applied and rounded up. For
    /// example, 100 exp with a 10% bonus gives 110, and the package turns that into 165. At most
    /// one level is gained per call: surplus past the threshold is dropped from m_getExp, and the
    /// totals are clamped to it.
    /// </summary>
    public void AddExp(long exp)
    {
        var cot = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        long percentValue = KUtil.GetPercentValue(exp, cot.Ablility.m_expBonus);
        exp += percentValue;

        if (cot.Ablility.m_isPackageExp)
        {
            float tempequi = exp * 1.5f;
            exp = Mathf.CeilToInt(tempequi);
        }

        m_totalExp += exp;
        m_exp += exp;
        m_getExp += exp;
        long nextExp = KMonoSingletonGeneratable<KDataManager>.Instance.GetExp(m_level);
        if (nextExp <= m_totalExp)
        {
            long overExp = m_totalExp - nextExp;
            m_getExp -= overExp;
            m_totalExp = nextExp;
            m_exp = 0;
            LevelUp();
        }
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateLevel();
    }

    /// <summary>
    /// m_level is incremented before it is copied to the ability and shown in the message. HP and
    /// MP refill to their maximums, and the package exp flag is re-read for the next AddExp.
    /// </summary>
    public void LevelUp()
    {
        m_level++;
        var cot = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
        cot.Ablility.m_level = m_level;
        cot.Ablility.m_HP = cot.Ablility.m_maxHP;
        cot.Ablility.m_MP = cot.Ablility.m_maxMP;
        cot.Ablility.m_isPackageExp = KMonoSingletonGeneratable<KPackageManager>.Instance.IsExpBuff();
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
        KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
        cot.Avatar.SetHpbarValue(cot.Ablility.HpRate);
        cot.Avatar.SetMpbarValue(cot.Ablility.MpRate);
        var obj = cot.gameObject;
        KMonoSingletonGeneratable<KVisualFxManager>.Instance.CreateVisualFx(obj, "vfx/kvfx_levelup_0001", "root", Vector3.zero, 1.0f, 1.0f, 0f, true);

        KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_lvup_0001");
        KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage("YOU HAVE REACHED", KString.Format("LEVEL {0}", m_level));
        KMonoSingletonGeneratable<KNetwork>.Instance.SND_LEVEL_UP();
    }

    /// <summary>
    /// Resets only the kill counters.
    /// </summary>
    public void ClearMonsterKillInfo()
    {
        m_monsterKillInfo.m_monsterKill = 0;
        m_monsterKillInfo.m_bossMonsterKill = 0;
    }
    #endregion
}

public class KPetData
{
    public int m_index;                 //* 펫의 인덱스. 1번부터 시작~
    public string m_name;               //! 펫 이름.
    public int m_actionIndex;            //* ANIMATION_ACTION.hmt의 인덱스. 유닛의 ACTION_INDEX 컬럼에 해당한다.    
    public string m_fileName;           //* 모델러에게 전달받은 유닛의 파일명. 예)monster_w_1001.bdat
    public float m_scale;               //! 모델러에게 전달 받은 스케일값. 보통 1.8 (늑대)
    public float m_headupHeight;        //! 유닛의 머리 위로 UI가 출력되는 높이. 몬스터마다 모델링의 높이가 다르니, 실제 게임에서 출력되는 모습을 체크하여 적당한 값을 입력한다.
    public eSHADER_TYPE m_shaderType;      //* 유닛에 적용되는 쉐이더의 타입. 0이면 기본 쉐이더, 1이면 디졸브.
    public string m_hideNodeName;       //* 유닛에서 숨겨지는 모델링의 노드(우르크에서 객체)의 이름. 

    public float m_size;                //? 유닛의 크기.
    public float m_HP;                  //? 유닛의 HP.
    public float m_minATK;              //? 레벨에 의하지 않은 유닛의 최소공격력
    public float m_maxATK;              // 레벨에 의하지 않은 유닛의 최대공격력
    public float m_DEF;                 // 레벨에 의하지 않은 유닛의 방어력
    public float m_walkSpeed;           //* 유닛의 걷기 속도.
    public float m_runSpeed;            //* 유닛의 달리기 속도.
    public float m_ATKspeed;            //* 유닛의 공격 속도.
    public float m_sight;               //? 유닛의 시야 범위.
    public float m_ATKrange;            //? 유닛의 공격 도달 범위. 시야 내에 들어온 타겟이 이 범위보다 멀면 쫓아가고, 이 범위보다 가까우면 멈추고 공격한다.    
    public int m_normalAttackCount;     //? 유닛이 소유한 평타이 공격 횟수.
    public int m_skillCount;            //? 유닛이 소유한 스킬.
    public List<int> m_skillActionIndexs;  //? 스킬의 액션 애니메이션 인덱스

    public float m_resist;              //? 몬스터만이 가진 내성

    public KPetData()
    {
    }
}
public class KUnitData
{
    public int m_index;                 //* 몬스터의 인덱스. 1번부터 시작~
    public string m_name;               //! 몬스터 이름.
    public int m_actionIndex;            //* ANIMATION_ACTION.hmt의 인덱스. 유닛의 ACTION_INDEX 컬럼에 해당한다.    
    public string m_fileName;           //* 모델러에게 전달받은 유닛의 파일명. 예)monster_w_1001.bdat
    public float m_scale;               //! 모델러에게 전달 받은 스케일값. 보통 1.8 (늑대)
    public float m_headupHeight;        //! 유닛의 머리 위로 UI가 출력되는 높이. 몬스터마다 모델링의 높이가 다르니, 실제 게임에서 출력되는 모습을 체크하여 적당한 값을 입력한다.
    public eSHADER_TYPE m_shaderType;      //* 유닛에 적용되는 쉐이더의 타입. 0이면 기본 쉐이더, 1이면 디졸브.
    public string m_hideNodeName;       //* 유닛에서 숨겨지는 모델링의 노드(우르크에서 객체)의 이름. 

    public float m_size;                //? 유닛의 크기.
    public int m_isLarge;             //* 큰 몬스터 체크
    public int m_contentsType;

    public List<int> m_buffs;               //! 적용될 버프, 별도로 버프에서 정의된 데이터.
    public float m_HP;                  //? 유닛의 HP.
    public float m_minATK;              //? 레벨에 의하지 않은 유닛의 최소공격력
    public float m_maxATK;              // 레벨에 의하지 않은 유닛의 최대공격력
    public float m_DEF;                 // 레벨에 의하지 않은 유닛의 방어력
    public float m_ATKAccumValue;
    public float m_DEFAccumValue;
    public float m_HPAccumValue;
    public float m_walkSpeed;           //* 유닛의 걷기 속도.
    public float m_runSpeed;            //* 유닛의 달리기 속도.
    public float m_ATKspeed;            //* 유닛의 공격 속도.
    public float m_sight;               //? 유닛의 시야 범위.
    public float m_ATKrange;            //? 유닛의 공격 도달 범위. 시야 내에 들어온 타겟이 이 범위보다 멀면 쫓아가고, 이 범위보다 가까우면 멈추고 공격한다.    
    public int m_normalAttackCount;     //? 유닛이 소유한 평타이 공격 횟수.
    public int m_skillCount;            //? 유닛이 소유한 스킬.
    public List<int> m_skillActionIndexs;  //? 스킬의 액션 애니메이션 인덱스

    public float m_exp;                 //? 유닛이 사망했을 때 플레이어에게 주는 경험치량.

    // Monster Resist
    public float m_fireResist;               //! 몬스터만이 가진 내성
    public float m_iceResist;               //! 몬스터만이 가진 내성
    public float m_lightningResist;               //! 몬스터만이 가진 내성
    public float m_poisonResist;               //! 몬스터만이 가진 내성

    public KUnitData()
    {
    }
}
public class KChampData
{
    public int m_index;                 //* 캐릭터의 인덱스. 1번부터 시작~
    public string m_name;               //! 캐릭터 이름.
    public string m_fileName;           //* 모델러에게 전달받은 유닛의 파일명. 예)monster_w_1001.bdat

    public float m_size;                //? 유닛의 크기.
    public int m_str;
    public int m_vit;
    public int m_dex;
    public int m_int;
    public int m_weaponIndex;
    public float m_inventorySlotCount;    
    public float m_walkSpeed;           //* 유닛의 걷기 속도.
    public float m_runSpeed;            //* 유닛의 달리기 속도.
    public float m_ATKspeed;            //* 유닛의 공격 속도.
    public float m_ATKrange;            //? 유닛의 공격 도달 범위. 시야 내에 들어온 타겟이 이 범위보다 멀면 쫓아가고, 이 범위보다 가까우면 멈추고 공격한다.    

    public KChampData()
    {
    }
}
