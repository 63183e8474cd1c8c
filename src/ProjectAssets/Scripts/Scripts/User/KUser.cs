/*
 * Client-side user state: currency, champions, pets and a warehouse list of items, with helpers
 * that query and change them. Warehouse lookups are linear scans that return the first match,
 * either by item index (the template) or by item ID (the instance). AddWarehouse merges stackable
 * items into the existing entry with the same index and adds other items only when their ID isn't
 * there yet. TakeWarehouse packs the champion's floor inventory into W2SimpleItem records, clears
 * the floor data, records the portal floor, starts a ReturnLobbyTask and sets the warehouse update
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TypeDefine;

public class KUser
{
    public string m_PID; //고유 key(여러캐릭터 중복)    
    public ulong m_ID; //DB상의 고유값 = UserID
    public string m_gameToken;     //Game Sevrer 로그인 권한 토큰
    public uint m_hostRoomID;
    public string m_lastEnteredCommunity;
    public string m_name;
    public int m_userLevel;
    public int m_gold;
    public int m_diamond;
    public int m_vPoint;
    public bool m_paymentUser;
    public int m_maxGold = 1000000;
    public ulong m_currentChampID;
    public KChampionInfo m_currentChampion;
    public int m_identifyCount;
    public bool m_isPrologue;
    public bool m_updateWarehouse;

    public Dictionary<ulong, KChampionInfo> m_champions = new Dictionary<ulong, KChampionInfo>();
    //보유아이템 (장비,전직서,스택형 아이템)
    public List< KItem > m_warehouse = new List<KItem>();
    //보관소슬롯수
    public int m_warehouseCount = DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
    public Dictionary<ulong, W2MercenaryInfo> m_pets = new Dictionary<ulong, W2MercenaryInfo>();
    // 장착한 Pet의 Info 조회
    public W2MercenaryInfo GetEquipPet()
    {
        // Returns the first pet with a positive equip slot in dictionary enumeration order, or
        // null when there is none.
        var iter = m_pets.GetEnumerator();
        while(iter.MoveNext())
        {
            W2MercenaryInfo info = iter.Current.Value;
            if(info.m_equipSlot > 0)
            {
                return info;
            }
        }
        return null;
    }
    // Pet 장착 관련 상태가 옳지 않을 경우
    // Pet 장착요청을 한다. (언제나 첫번째 Pet을 장착 시킨다)
    public void CheckEquipPet()
    {
        var iter = m_pets.GetEnumerator();
        while (iter.MoveNext())
        {
            W2MercenaryInfo info = iter.Current.Value;
            if(info.m_equipSlot == 0)
            {
                // The request takes no pet argument, and the break means it is sent at most once
                // per call, as soon as any pet has slot 0.
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EQUIP_PET();
                break;
            }
        }
    }

    public void AddPetInfo(W2MercenaryInfo info)
    {
        W2MercenaryInfo oldInfo = null;
        // An existing entry is updated in place instead of being replaced, so other references to
        // that object see the new values.
        if (!m_pets.TryGetValue(info.m_mercenaryId, out oldInfo))
        {
            m_pets.Add(info.m_mercenaryId, info);
        }
        else
        {
            oldInfo.m_mercenaryId = info.m_mercenaryId;
            oldInfo.m_unitIndex = info.m_unitIndex;
            oldInfo.m_nickName = info.m_nickName;
            oldInfo.m_level = info.m_level;
            oldInfo.m_equipSlot = info.m_equipSlot;
        }
    }

    public void UpdateItems()
    {
        for( int i =0; i < m_warehouse.Count; i++ )
        {
            KItem item = m_warehouse[i];
            // Only identified items are re-run through InitItem with their own data; unidentified
            // items are left alone.
            if(item.m_identify)
            {
                item.InitItem(item.m_data);
            }              
        }

        // m_currentChampion must be set here, because its equipped items are enumerated without a
        // null check.
        var iter = m_currentChampion.m_equipItems.GetEnumerator();

        while (iter.MoveNext())
        {
            KItem iterItem = iter.Current.Value;
            if (iterItem.m_identify)
            {
                iterItem.InitItem(iterItem.m_data);
            }
        }
    }

    public void AddWarehouse( KItem item )
    {
        if( null == item )
        {
            return;
        }

        // Items entering the warehouse are marked unequipped; RemoveWarehouse does the opposite.
        item.m_equiped = false;

        KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(item.m_index);
        if( itemData != null && itemData.m_maxStackCount > 1 )
        {
            KItem temp = GetItemByItemIndex(item.m_index);
            if( temp != null )
            {
                // The count is replaced, not added to: an entry holding 3 that receives an item
                // with count 5 ends up at 5, so the incoming count is taken as the new total.
                temp.m_count = item.m_count;
            }
            else
            {
                m_warehouse.Add(item);
            }
        }
        else
        {            
            // Non-stackable items, and items with no data, are deduplicated by instance ID; a
            // duplicate is ignored.
            KItem myItem = GetItemByItemID(item.m_ID);
            if (myItem == null)
            {
                m_warehouse.Add(item);
            }
        }
    }

    public List< KItem > GetWarehouseStackItem()
    {
        List< KItem > listStack = new List<KItem>();

        for (int i = 0; i < m_warehouse.Count; i++)
        {
            KItem item = m_warehouse[i];
            // Selects entries by type CONSUMABLE, not by the max stack count that AddWarehouse
            // uses.
            if (item.m_type == eITEM_TYPE.CONSUMABLE)
            {
                listStack.Add(item);
            }
        }
        return listStack;
    }

    public int GetRemainSlot()
    {
        // Plain subtraction, so the result goes negative if the list holds more items than
        // m_warehouseCount.
        int iCurrentItem = m_warehouseCount - m_warehouse.Count;
        return iCurrentItem;
    }

    public bool IsFullWarehouse()
    {
        // Capacity is read through the KMy singleton's user, not this instance's field, and the
        // warehouse counts as full only when the count equals it exactly.
        int maxCount = KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount;
        if ( maxCount == m_warehouse.Count)
        {
            return true;
        }
        return false; 
    }
    

    public void RemoveWarehouseByItemID( ulong itemID )
    {
        for( int i = 0; i < m_warehouse.Count; i++ )
        {
            if( m_warehouse[ i ].m_ID == itemID )
            {
                // Only the first item with that ID is removed.
                m_warehouse.RemoveAt( i );
                return;
            }
        }
    }

    public void RemoveWarehouse( KItem item )
    {
        // The item is marked equipped before removal; List.Remove does nothing if the item isn't
        // in the list.
        item.m_equiped = true;
        m_warehouse.Remove( item );
    }

    public int GetEnchantStoneCount()
    {
        int nCount = GetItemCountByIndex(900007);
        
        return nCount;
    }

    public int GetWarpStonCount()
    {
        int nCount = GetItemCountByIndex(900008);
        
        return nCount;
    }

    public int GetPotionCount()
    {
        int nCount = GetItemCountByIndex(900004);

        return nCount;
    }   

    public int GetPortalCount()
    {
        int nCount = GetItemCountByIndex(900003); 

        return nCount;
    }

    public int GetMpPotionCount()
    {
        int nCount = GetItemCountByIndex(900006);

        return nCount;
    }

    /// <summary>
    /// Returns the count of the first entry with this index, or 0 when there is none. AddWarehouse
    /// keeps a stackable index in a single entry, so that one count is the total.
    /// </summary>
    public int GetItemCountByIndex(int index)
    {
        KItem item = null;

        for (int i = 0; i < m_warehouse.Count; i++)
        {
            item = m_warehouse[i];
            if (item.m_index == index)
            {
                return item.m_count;
            }
        }
        return 0;
    }

    /// <summary>
    /// First entry with this template index, or null.
    /// </summary>
    public KItem GetItemByItemIndex(int index)
    {
        KItem item = null;
        for (int i = 0; i < m_warehouse.Count; i++)
        {
            item = m_warehouse[i];
            if (item.m_index == index)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// First entry with this instance ID, or null.
    /// </summary>
    public KItem GetItemByItemID(ulong itemID)
    {
        KItem item = null;
        for (int i = 0; i < m_warehouse.Count; i++)
        {
            item = m_warehouse[i];
            if (item.m_ID == itemID)
            {
                return item;
            }
        }
        return null;
    }

    public void TakeWarehouse()
    {
        // With no current champion, nothing is sent and the warehouse flag stays as it was.
        if ( m_currentChampion == null )
        {
            return;
        }

        List<W2SimpleItem> list = new List<W2SimpleItem>();

        for (int i = 0; i < m_currentChampion.m_floorInventory.Count; i++)      //던전에서 획득한 아이템을 DB에 저장
        {
            KItem item = m_currentChampion.m_floorInventory[i];
            W2SimpleItem container = new W2SimpleItem();
            // Each floor item is cut down to index, count, class and type; the casts to uint and
            // ushort truncate values outside those ranges.
            container.m_itemIndex = (uint)item.m_index;
            container.m_itemCount = item.m_count;
            container.m_itemClass = (ushort)item.m_class;
            container.m_itemType = (ushort)item.m_type;
            list.Add(container);
        }

        //중복을 방지하기위하여 ClearInventory() 아이템 획득 후 인벤토리 비움.
        m_currentChampion.ClearFloorAcquireItem();
        m_currentChampion.ClearInventory();

        // The champion's current floor becomes its portal floor before the return task is built.
        KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_portalFloor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;

        // The list was filled before the clears above, so the items are still sent even though the
        // floor inventory is now empty.
        var task = new PelveVio.ReturnLobbyTask(0, (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber, (int)m_currentChampion.m_getExp, m_currentChampion.m_getGold, ref list, m_currentChampion.m_monsterKillInfo);
        task.Start();

        // Set as soon as the task has been started.
        m_updateWarehouse = true;
    }
}
