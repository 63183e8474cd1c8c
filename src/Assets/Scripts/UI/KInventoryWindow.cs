/*
 * Runs the bag window: it builds a fixed grid of item buttons and slot frames, mirrors the
 * champion's inventory into that grid, and keeps a set of selected items keyed by item ID. The
 * sell, extract and warehouse buttons turn that set into network requests. Init must run first,
 * because it fills the two parallel lists that UpdateWindow and the click handlers index by slot.
 * Selection lives both in m_selectedItems and in each button's selected sprite, and the handlers
 * keep the two in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class KInventoryWindow : KWindow
{
    UILabel m_labInventorySlotCount;

	/// <summary>
	/// Index i of this list and index i of m_inventorySlots belong to the same slot child, since
	/// each pass of the Init loop adds one of each.
	/// </summary>
	List< KItemButton > 		m_inventoryItemBtns = new List< KItemButton >();
	List< GameObject > 			m_inventorySlots = new List<GameObject>();

	/// <summary>
	/// Selected items keyed by m_ID; a second Add with the same key would throw, so the handlers
	/// check the key or clear the set before adding.
	/// </summary>
	Dictionary<UInt64, KItem>	m_selectedItems = new Dictionary<UInt64, KItem>();
	
    public override bool Init()
	{
        base.Init();

		UIButton btnX;

		btnX = KUtil.FindComponentByName< UIButton >(gameObject, "btn_put_warehouse");
		UIEventListener.Get(btnX.gameObject).onClick = OnClickPutWarehouse;

		btnX = KUtil.FindComponentByName< UIButton >( gameObject, "btn_select_all" );
		UIEventListener.Get( btnX.gameObject ).onClick = OnClickSelectAll;

		btnX = KUtil.FindComponentByName< UIButton >( gameObject, "btn_cell" );
        UIEventListener.Get( btnX.gameObject ).onClick = OnClickSell;

		btnX = KUtil.FindComponentByName< UIButton >( gameObject, "btn_extract" );
		UIEventListener.Get( btnX.gameObject ).onClick = OnClickExtract;

		btnX = KUtil.FindComponentByName< UIButton >(gameObject, "btn_help");
		UIEventListener.Get(btnX.gameObject).onClick = OnClickHelp;

		m_labInventorySlotCount = KUtil.FindComponentByName<UILabel>(gameObject, "bag_slot_count");

		GameObject goInventorySlotBoard = KUtil.FindGameObjectByName( gameObject, "bag_slots");

		// Each pass looks up the child named by the index ("0", "1", ...) under bag_slots, so the
		// prefab needs one child for every index up to INVENTORY_SLOT_MAX_COUNT - 1.
		for( int i = 0; i < DEFINE.INVENTORY_SLOT_MAX_COUNT; i++ )
		{
			GameObject trInventorySlot = KUtil.FindGameObjectByName( goInventorySlotBoard, i.ToString() );

			GameObject goInventoryBtnClone = KMonoSingletonGeneratable< KResourceManager >.Instance.GetClone( "gui/cell_item" );
			KItemButton inventoryItemBtn = goInventoryBtnClone.AddComponent<KItemButton>();

			inventoryItemBtn.Init();

			m_inventoryItemBtns.Add(inventoryItemBtn);

			KUtil.AttachNodeIdentity(trInventorySlot, goInventoryBtnClone);

			// All item buttons share one handler, which recovers the clicked KItemButton from the
			// GameObject it is given.
			UIEventListener.Get(goInventoryBtnClone).onClick = OnClickInventoryItem;

			GameObject goInventorySlot = KMonoSingletonGeneratable< KResourceManager >.Instance.GetClone( "gui/cell_bag_slot" );
			KUtil.AttachNodeIdentity( trInventorySlot, goInventorySlot );

			GameObject goBtnBuy = KUtil.FindGameObjectByName(goInventorySlot, "btn_buy");
			// The buy buttons also share one handler; it ignores which slot was clicked and uses
			// only the current bag slot count.
			UIEventListener.Get(goBtnBuy).onClick = OnClickBuyInventorySlot;
            
			m_inventorySlots.Add(goInventorySlot);
			
			goInventoryBtnClone.SetActive( true );
		}

		return true;
	}

    public override void Complete()
    {
        KMonoSingletonGeneratable<KHelpSystem>.Instance.CheckHelp(3);
    }

	public override void UpdateWindow()
	{
        int invenCount = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count;

		// Shows used over owned, e.g. 7 items in a 12-slot bag gives 7/12.
		m_labInventorySlotCount.text = KString.Format( "{0}/{1}", invenCount, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount  );

		for( int i = 0; i < m_inventoryItemBtns.Count; i++ )
		{
			// Every button is hidden first so that slots left over from a larger earlier inventory
			// don't keep old items; the second loop shows again only the filled ones.
			m_inventoryItemBtns[i].gameObject.SetActive(false);

            // With m_bagSlotCount = 12, indexes 0 to 11 hide the frame so the item button shows,
            // index 12 shows the frame with its buy button, and 13 and above show it locked.
            if (i > KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount)
            {
                m_inventorySlots[i].SetActive(true);

                GameObject goLock = KUtil.FindGameObjectByName(m_inventorySlots[i], "lock");
                GameObject goBuy = KUtil.FindGameObjectByName(m_inventorySlots[i], "btn_buy");

                goLock.SetActive(true);
                goBuy.SetActive(false);
            }
            else if (i == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount)
            {
                m_inventorySlots[i].SetActive(true);

                GameObject goLock = KUtil.FindGameObjectByName(m_inventorySlots[i], "lock");
                GameObject goBuy = KUtil.FindGameObjectByName(m_inventorySlots[i], "btn_buy");

                goLock.SetActive(false);
                goBuy.SetActive(true);
            }
            else
            {
                m_inventorySlots[i].SetActive(false);
            }
		}

		// Fills the buttons in inventory order, which relies on the inventory never holding more
		// items than there are buttons; otherwise the index into m_inventoryItemBtns goes out of
		// range.
		for( int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count; i++ )
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory[i];

			KItemButton itemBtn = m_inventoryItemBtns[i];
			itemBtn.SetItem(item);
			itemBtn.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Drops every selection both from the dictionary and from the buttons' sprites, so the two
	/// stay matched.
	/// </summary>
	public void ClearAllSelectedItem()
	{
		m_selectedItems.Clear();

		for( int i = 0; i < m_inventoryItemBtns.Count; i++ )
		{
			KItemButton itemBtn = m_inventoryItemBtns[i];
			itemBtn.SetActiveSelected( false );
		}
	}

	public void OnClickHelp( GameObject go )
	{
        KMonoSingletonGeneratable<KHelpSystem>.Instance.OpenHelp(3, false);
	}

	/// <summary>
	/// Works as a toggle: if the selected count equals the inventory count, everything is
	/// deselected; otherwise every shown button that holds an item becomes selected.
	/// </summary>
	public void OnClickSelectAll( GameObject go )
	{
		bool bAllSelect = true;

		//둘이 다르면 하나라도 block인 경우는 다 선택상태
		if( m_selectedItems.Count == KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count )
		{
			bAllSelect = false;
		}

		// Clearing before the loop lets Add run without a duplicate-key check and, in the deselect
		// case, leaves the set empty.
		m_selectedItems.Clear();
		for( int i = 0; i < m_inventoryItemBtns.Count; i++ )
        {
            KItemButton btn = m_inventoryItemBtns[i];

            // Hidden buttons hold no current item, so they are skipped even if m_item still points
            // at an older one.
            if (btn.gameObject.activeSelf == false)
                continue;

            if (btn.m_item == null)
                continue;

            btn.SetActiveSelected(bAllSelect);

			if( bAllSelect )
			{
                m_selectedItems.Add(btn.m_item.m_ID, btn.m_item);
			}
		}

		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_menu_click_0001" );
	}

	public void OnClickExtract( GameObject go )
	{
		// Returns with a notice when nothing is selected, before any confirm dialog opens.
		if( 1 > m_selectedItems.Count )
		{
			KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "선택된 아이템이 없습니다.", null, null, false );
			return;
		}

		KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL, "알  림", "선택된 아이템을 정말 분해 하시겠습니까?",
			(sender) => {
				// The list is built inside the confirm callback, so it reads the selection as it
				// stands when the player confirms.
				List<UInt64> lstItemUIDList = new List<UInt64>();

				foreach( KItem item in m_selectedItems.Values )
				{
                    // Consumables are left out of the request; if every selected item is
                    // consumable, the request goes out with an empty list.
                    if( item.m_type != eITEM_TYPE.CONSUMABLE )
					    lstItemUIDList.Add( item.m_ID );
				}
				
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_EXTRACT( lstItemUIDList );
			 }, null, false );
	}

	public void OnClickSell( GameObject go )
	{
		if( 1 > m_selectedItems.Count )
		{
			KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "선택된 아이템이 없습니다.", null, null, false );
			return;
		}

		KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK_CANCEL, "알  림", "선택된 아이템을 정말 팔겠습니까?",
			(sender) => {
				List<UInt64> lstItemUIDList = new List<UInt64>();

				foreach( KItem item in m_selectedItems.Values )
				{
                    // Uses the same consumable filter as extraction.
                    if (item.m_type != eITEM_TYPE.CONSUMABLE)
                        lstItemUIDList.Add(item.m_ID);
				}

				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ITEM_SELL( lstItemUIDList );
			 }, null, false );
	}
	
	public void OnClickPutWarehouse( GameObject go )
	{
		if( 1 > m_selectedItems.Count )
		{
			KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "선택된 아이템이 없습니다.", null, null, false );
			return;
		}

        // Two checks guard the move: a full warehouse first, then too few free slots; e.g. 5
        // selected items and 3 free slots gives nOver = 2.
        int remainSlot = KMonoSingletonGeneratable<KMy>.Instance.User.GetRemainSlot();
        if ( 1 > remainSlot )
        {
            KMonoSingletonGeneratable< KGUI >.Instance.ShowMessageBox( eMASSEGE_TYPE.OK, "알  림", "보관함이 가득 차서 더이상 옮길 수 없습니다.", null, null, false );
			return;
        }

		if ( remainSlot < m_selectedItems.Count )
		{
			int nOver = m_selectedItems.Count - remainSlot;
            KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", KString.Format("보관함 슬롯이 {0}개 부족합니다.", nOver), null, null, false);
			return;
		}

        List<UInt64> itemUIDList = new List<UInt64>();

		// Unlike sell and extract, this step moves consumables as well.
		foreach( KItem item in m_selectedItems.Values )
		{
			itemUIDList.Add( item.m_ID );
		}

        KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MOVE_WAREHOUSE(itemUIDList);
	}

	public void OnClickInventoryItem( GameObject go )
	{
		KItemButton itemBtn = go.GetComponent< KItemButton >();

		KItem item = itemBtn.m_item;
        KItem result = null;

		// Toggles by m_ID: a selected item is removed and its sprite hidden, and an unselected one
		// is added and its sprite shown.
		if( m_selectedItems.TryGetValue( item.m_ID, out result ) )
        {
            itemBtn.SetActiveSelected(false);
			m_selectedItems.Remove( item.m_ID );
		}
		else
		{
            itemBtn.SetActiveSelected(true);
            m_selectedItems.Add(item.m_ID, item);
		}

        
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx( "kfx_menu_click_0001" );
	}

    public void OnClickBuyInventorySlot(GameObject go)
    {
        // The slot shop row is offset from the current bag size: 12 slots gives 1001, and 14 slots
        // gives 1003.
        int Index = 1001 + (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_bagSlotCount - 12);

        // The price is read from slotData with no null check, so a row must exist for this index.
        KSlotShopData slotData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(Index);

        KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx( eMASSEGE_TYPE.OK_CANCEL, "알  림", "소지품 슬롯을 확장 하시겠습니까?",
			"diamond_0004", slotData.m_price, (sender) => {
                
                // Index is captured when the button is clicked, so the request matches the price
                // shown in the dialog.
                KMonoSingletonGeneratable<KNetwork>.Instance.REQ_BUY_BAG(Index);                
		    }, null );
    }
}
