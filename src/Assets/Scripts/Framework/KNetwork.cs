/*
 * Acts as the client's network front end. It holds a connection to the front server and one to the
 * host server, wires their connect and close handlers in Init, and answers each connect with a
 * version-check packet. Tick pumps both connections and the transaction task manager, then runs
 * queued response actions. Most REQ_ methods turn their arguments, or the player state held in
 * KMy, into a task object and start it, while SND_ methods send a host packet directly. The RES_
 * methods with bodies apply a result to local inventory, GUI and scene state, and D_Login builds a
 * local player from KConfig with no server.
 */
using PelveVio;
using HS_C_Packet;
using System;
using System.Collections;
using System.Collections.Generic;
using TypeDefine;
using UnityEngine;

public class KNetwork : KMonoSingletonGeneratable<KNetwork>
{
	/// <summary>
	/// REQ_LOGIN queues its RES_LOGIN callback here.
	/// </summary>
	private Queue<Action> m_packets = new Queue<Action>();
	/// <summary>
	/// Tick empties this queue in arrival order; an action that queues another one has it run in
	/// the same Tick, because the loop checks Count again after each action.
	/// </summary>
	private Queue<Action> m_responseEvents = new Queue<Action>();
	/// <summary>
	/// Init attaches this class's handlers to both connections, Tick pumps both with Process, and
	/// SND_ methods send through m_hostNet.
	/// </summary>
	public LowHostNet m_hostNet = new LowHostNet();
	public W2FrontServerNet m_frontServerNet = new W2FrontServerNet();
	public bool isSecondConnect;
	/// <summary>
	/// ConnectHost connects to these; they must be set before the first connect, and the automatic
	/// reconnect in OnDisconnectedHost uses them again.
	/// </summary>
	public string hostServerIP;
	public ushort hostServerPort;
	public int otpKey;
	public ulong accountId;
	public uint m_hostRoomId;
	public int disconnectedCount;
	/// <summary>
	/// The delay coroutines hold these true for a fixed time; while m_lockMailRequest is true,
	/// REQ_MAIL_LIST opens the mail UI instead of fetching again.
	/// </summary>
	private bool m_lockRankRequest;
	private bool m_lockMailRequest;

	public KNetwork()
	{
	}

	/// <summary>
	/// Wires connect and close handlers into both connections and returns true. It needs to run
	/// before ConnectFrontServer or ConnectHost, because the version checks are sent from these
	/// handlers.
	/// </summary>
	public bool Init()
	{
		m_hostNet.SetOnConnectedAction(new Action(this.OnConnectedHost));
		m_hostNet.SetOnClosedAction(new Action(this.OnDisconnectedHost));
		m_frontServerNet.SetOnConnectedAction(new Action(this.OnConnectedFrontServer));
		m_frontServerNet.SetOnClosedAction(new Action(this.OnDisconnectedFrontServer));
		return true;
	}

	/// <summary>
	/// Picks the front server address from the build target in KConfig, lets environment variables
	/// override the address and port, then starts the connection; the version check follows in
	/// OnConnectedFrontServer once connected.
	/// </summary>
	public void ConnectFrontServer()
	{
		string serverIp;
		// Each listed build target maps to a fixed address; any other target falls back to the
		// same address as DEV.
		switch (KMonoSingletonGeneratable<KConfig>.Instance.m_targetServer)
		{
		case KConfig.eBUILD_TYPE.WOOKWON:
			serverIp = "192.168.0.2";
			break;

		case KConfig.eBUILD_TYPE.DEV_EXTERNAL:
			serverIp = "172.30.1.4";
			break;

		case KConfig.eBUILD_TYPE.DEV:
			serverIp = "192.168.0.6";
			break;

		case KConfig.eBUILD_TYPE.QA:
			serverIp = "203.0.113.10";
			break;

		case KConfig.eBUILD_TYPE.SERVICE:
			serverIp = "203.0.113.20";
			break;

		default:
			serverIp = "192.168.0.6";
			break;
		}
		// When GAME_FRONT_SERVER is set, it replaces the address chosen above; when it is absent,
		// GetEnvironmentVariable returns null and ?? keeps the build-target address.
		serverIp = Environment.GetEnvironmentVariable("GAME_FRONT_SERVER") ?? serverIp;
		ushort serverPort = 20000;
		string portSetting = Environment.GetEnvironmentVariable("GAME_FRONT_PORT");
		// GAME_FRONT_PORT replaces the default port 20000. ushort.Parse throws on text that is not
		// a number or falls outside 0 to 65535, so "20001" gives 20001 but "70000" throws
		// OverflowException.
		if (portSetting != null)
			serverPort = ushort.Parse(portSetting);
		bool isSuccess = m_frontServerNet.Initialize(serverIp, serverPort);
	}

	public void DisconnectFrontServer()
	{
		m_frontServerNet.DisConnect();
	}

	/// <summary>
	/// Connects to hostServerIP and hostServerPort as they are currently set; OnDisconnectedHost
	/// calls this again after a close.
	/// </summary>
	public void ConnectHost()
	{
		bool isSuccess = m_hostNet.Initialize(hostServerIP, hostServerPort);
	}

	/// <summary>
	/// Sends the front-server version check once the connection is up; the list carries the app's
	/// BundleVersionCode between two fixed 1 entries.
	/// </summary>
	public void OnConnectedFrontServer()
	{
		List<int> list = new List<int>();
		list.Add(1);
		list.Add(KMonoSingleton<KApp>.Instance.BundleVersionCode);
		list.Add(1);
		FR_C_Packet.SND_C2FR_CHECK_VERSION p = new FR_C_Packet.SND_C2FR_CHECK_VERSION(0u, list, 0, 604);
		m_frontServerNet.Send(p);
	}

	public void OnDisconnectedFrontServer()
	{
	}

	/// <summary>
	/// Sends the host version check as soon as the host connection opens, through the singleton
	/// instance's m_hostNet.
	/// </summary>
	public void OnConnectedHost()
	{
		HS_C_Packet.SND_C2HS_CHECK_VERSION p = new HS_C_Packet.SND_C2HS_CHECK_VERSION("0.0.1", 0, 604);
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(p);
	}

	/// <summary>
	/// After any close, reconnects to the same host unless the host connection is flagged as
	/// kicked, in which case it stays closed.
	/// </summary>
	public void OnDisconnectedHost()
	{
		if (KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.m_isKicked)
		{
			return;
		}
		ConnectHost();
	}

	/// <summary>
	/// Pumps both connections and the transaction task manager, which receives
	/// Environment.TickCount as its clock, and only then runs the response actions queued so far.
	/// </summary>
	public void Tick()
	{
		m_hostNet.Process(0u);
		m_frontServerNet.Process(0u);
		Singleton<TransactionTaskManager>.Instance.Process((ulong)Environment.TickCount);
		while (m_responseEvents.Count != 0)
		{
			Action action = m_responseEvents.Dequeue();
			action();
		}
	}

	/// <summary>
	/// Only queues RES_LOGIN into m_packets; nothing is sent to a server.
	/// </summary>
	public void REQ_LOGIN()
	{
		m_packets.Enqueue(new Action(RES_LOGIN));
	}

	public void RES_LOGIN()
	{
	}

	/// <summary>
	/// Act index and floor are narrowed to ushort, so only their low 16 bits reach WarpEnterWorld.
	/// </summary>
	public void REQ_ENTER_WARP(int actIndex, int floorNumber)
	{
		WarpEnterWorld warpEnterWorld = new WarpEnterWorld((ushort)actIndex, (ushort)floorNumber);
		warpEnterWorld.Start();
	}

	/// <summary>
	/// Narrows the arguments the same way as REQ_ENTER_WARP, but starts EnterWorldTask instead.
	/// </summary>
	public void REQ_ENTER_ADVENTURE(int actIndex, int floorNumber)
	{
		EnterWorldTask enterWorldTask = new EnterWorldTask((ushort)actIndex, (ushort)floorNumber);
		enterWorldTask.Start();
	}

	/// <summary>
	/// Closes the dungeon window and switches to the game scene.
	/// </summary>
	public void RES_ENTER_ADVENTRUE()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
		KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.GAME);
	}

	/// <summary>
	/// Reports the finished floor. It takes the floor, gained exp and gold and the monster kill
	/// info from the champion info, turns the floor inventory into W2SimpleItem records and starts
	/// EndFloorTask.
	/// </summary>
	public void REQ_END_FLOOR()
	{
		ushort actIndex = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_actIndex;
		ushort floor = (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
		int getEXP = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp;
		int getGold = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getGold;
		// Each KItem is copied field by field into a new W2SimpleItem, so clearing the floor
		// inventory below leaves the list given to the task intact.
		List<W2SimpleItem> acquireItems = new List<W2SimpleItem>();
		for (int i = 0; i < KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory.Count; i++)
		{
			KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.m_floorInventory[i];
			W2SimpleItem w2SimpleItem = new W2SimpleItem();
			w2SimpleItem.m_itemIndex = (uint)kItem.m_index;
			w2SimpleItem.m_itemCount = kItem.m_count;
			w2SimpleItem.m_itemClass = (ushort)kItem.m_class;
			w2SimpleItem.m_itemType = (ushort)kItem.m_type;
			acquireItems.Add(w2SimpleItem);
		}
		EndFloorTask endFloorTask = new EndFloorTask(floor, getEXP, getGold, ref acquireItems, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo);
		endFloorTask.Start();
		// Exp is zeroed and the floor items cleared only after the task has been built from them,
		// so the next floor counts from zero.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp = 0L;
		KMonoSingletonGeneratable<KMy>.Instance.User.m_currentChampion.ClearFloorAcquireItem();
	}

	public void RES_END_FLOOR()
	{
		KMonoSingletonGeneratable<KGameManager>.Instance.SetNextState(eGAME_STATE.FLOOR_NEXT);
	}

	/// <summary>
	/// Sends the accumulated exp to the host and then zeroes it, so each level-up packet carries
	/// only the exp gained since the previous send or floor report.
	/// </summary>
	public void SND_LEVEL_UP()
	{
		HS_C_Packet.SND_C2HS_LEVEL_UP p = new HS_C_Packet.SND_C2HS_LEVEL_UP((int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp);
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(p);
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp = 0L;
	}

	/// <summary>
	/// Opens the selected box by its ID. RES_ITEM_OPEN_ENIGMATIC reads the selection again, so the
	/// selection should still be that box when the result is applied.
	/// </summary>
	public void REQ_ITEM_OPEN_ENIGMATIC()
	{
		KItem select = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();
		OpenBoxTask openBoxTask = new OpenBoxTask(select.m_ID);
		openBoxTask.Start();
	}

	/// <summary>
	/// Applies an opened box locally. The box stack loses one, a new consumable with a fresh unique
	/// ID is filled by GenerateEnigmaticItem and shown in the item window, and then it is credited
	/// according to its index.
	/// </summary>
	public void RES_ITEM_OPEN_ENIGMATIC()
	{
		KItem select = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();
		select.m_count--;
		KItem kItem = new KConsumableItem();
		kItem.m_ID = KMonoSingletonGeneratable<KItemGenerator>.Instance.GetUniqueID();
		KMonoSingletonGeneratable<KItemGenerator>.Instance.GenerateEnigmaticItem(ref kItem);
		KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
		KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(kItem);
		// Index 900001 adds the item count to diamonds and 900002 adds it to gold, without
		// entering the warehouse. Any other index stacks onto an owned item with the same index,
		// or is added to the warehouse as a new entry.
		switch (kItem.m_index)
		{
		case 900001:
			KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond += kItem.m_count;
			break;

		case 900002:
			KMonoSingletonGeneratable<KMy>.Instance.User.m_gold += kItem.m_count;
			break;

		default:
		{
			KItem itemByItemIndex = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(kItem.m_index);
			if (itemByItemIndex != null)
			{
				itemByItemIndex.m_count += kItem.m_count;
			}
			else
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(kItem);
			}
			break;
		}
		}
		// An emptied box stack is removed: a count of 1 drops to 0 and the box leaves the
		// warehouse, while a count of 3 drops to 2 and stays.
		if (1 > select.m_count)
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(select);
		}
	}

	public void REQ_ITEM_IDENTITY(ulong itemID)
	{
		IdentifyItemTask identifyItemTask = new IdentifyItemTask(itemID);
		identifyItemTask.Start();
	}

	public void REQ_ITEM_IDENTITY(eITEM_CLASS itemClass, eITEM_TYPE itemType)
	{
	}

	public void RES_ITEM_IDENTITY()
	{
	}

	public void REQ_ITEM_GROW(ulong itemID)
	{
		RefineItemTask refineItemTask = new RefineItemTask(itemID);
		refineItemTask.Start();
	}

	/// <summary>
	/// Copies the IDs into a new list, so later changes to the caller's list do not reach the task;
	/// a null list throws at Count.
	/// </summary>
	public void REQ_ITEM_EXTRACT(List<ulong> itemIDs)
	{
		List<ulong> list = new List<ulong>();
		for (int i = 0; i < itemIDs.Count; i++)
		{
			ulong num = itemIDs[i];
			list.Add(num);
		}
		ItemDecompositionTask itemDecompositionTask = new ItemDecompositionTask(list);
		itemDecompositionTask.Start();
	}

	/// <summary>
	/// Copies the IDs the same way as REQ_ITEM_EXTRACT, then sells them.
	/// </summary>
	public void REQ_ITEM_SELL(List<ulong> itemIDs)
	{
		List<ulong> list = new List<ulong>();
		for (int i = 0; i < itemIDs.Count; i++)
		{
			ulong num = itemIDs[i];
			list.Add(num);
		}
		SellItemTask sellItemTask = new SellItemTask(list);
		sellItemTask.Start();
	}

	/// <summary>
	/// Wraps the single ID in a one-element list for the same SellItemTask.
	/// </summary>
	public void REQ_ITEM_SELL(ulong itemID)
	{
		List<ulong> list = new List<ulong>();
		list.Add(itemID);
		SellItemTask sellItemTask = new SellItemTask(list);
		sellItemTask.Start();
	}

	/// <summary>
	/// A full warehouse stops the move with an OK message box, and no task is started. Otherwise
	/// the caller's list is passed to the task as it is, without a copy.
	/// </summary>
	public void REQ_MOVE_WAREHOUSE(List<ulong> itemIDs)
	{
		if (KMonoSingletonGeneratable<KMy>.Instance.User.IsFullWarehouse())
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "창고에 빈자리가 없습니다.\n창고를 비워주세요", null, null, false);
			return;
		}
		ItemTravelBagToStorageTask itemTravelBagToStorageTask = new ItemTravelBagToStorageTask(itemIDs);
		itemTravelBagToStorageTask.Start();
	}

	public void REQ_ITEM_REMOVE(ulong itemID)
	{
	}

	/// <summary>
	/// Removes the item named by KMy.m_selectItemID from the warehouse, closes the item window and
	/// refreshes the character window.
	/// </summary>
	public void RES_ITEM_SELL()
	{
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID);
		KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(itemByItemID);
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
	}

	public void REQ_ITEM_EQUIP(ulong championID, ulong itemID)
	{
		KItem itemByItemID = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemID);
		// Part numbers are one-based: slot 0 gives part 1, and slot 3 gives part 4.
		ushort partNum = (ushort)(itemByItemID.m_data.m_slot + 1);
		EquipItemTask equipItemTask = new EquipItemTask(partNum, itemID);
		equipItemTask.Start();
	}

	/// <summary>
	/// Applies an equip on the client. The selected item goes into its data slot, and both the
	/// champion and the mannequin avatars redraw from the equip list. The selected item leaves the
	/// warehouse and the item Equip returned is added back; then a sound plays, abilities are
	/// rebuilt and the windows refresh.
	/// </summary>
	public void RES_ITEM_EQUIP()
	{
		KItem select = KMonoSingletonGeneratable<KMy>.Instance.GetSelectItem();
		KItem kItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.Equip(select.m_data.m_slot, select);
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems);
		KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems);
		// Runs after ChangeParts, so the RTT layer is applied to the mannequin as it now stands.
		KUtil.SetLayer(KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);
		KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(select);
		KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(kItem);
		KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
		KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Index);
		KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
		KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
	}

	public void REQ_RETURN_LOBBY()
	{
		// The champion inventory is cleared before the task starts, and the task receives an empty
		// acquired-item list along with the current floor, exp, gold and kill info.
		KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearInventory();
		List<W2SimpleItem> dungeonClearAcquireItem = new List<W2SimpleItem>();
		ReturnLobbyTask returnLobbyTask = new ReturnLobbyTask(1, (ushort)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber, (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getGold, ref dungeonClearAcquireItem, KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_monsterKillInfo);
		returnLobbyTask.Start();
	}

	public void REQ_USE_ITEMS()
	{
	}

	/// <summary>
	/// Sends the item use straight to the host, with the index narrowed to uint and a fixed last
	/// argument of 1.
	/// </summary>
	public void SND_USE_ITEM(ulong itemID, int itemIndex)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_USE_ITEM(itemID, (uint)itemIndex, 1));
	}

	/// <summary>
	/// Only calls TakeWarehouse locally; no task is started.
	/// </summary>
	public void REQ_PORTAL()
	{
		KMonoSingletonGeneratable<KMy>.Instance.User.TakeWarehouse();
	}

	public void RES_PORTAL()
	{
		KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
	}

	public void REQ_RESURRECTION()
	{
		ResurrectionTask resurrectionTask = new ResurrectionTask();
		resurrectionTask.Start();
	}

	public void REQ_STATUS_UP(int STR, int DEX, int VIT, int INT)
	{
		HeroStatus heroStatus = new HeroStatus();
		heroStatus.m_str = STR;
		heroStatus.m_dex = DEX;
		heroStatus.m_vit = VIT;
		heroStatus.m_int = INT;
	}

	public void REQ_INIT_STATUS()
	{
	}

	/// <summary>
	/// Starts the slot purchase without a local price check, unlike REQ_BUY_BAG.
	/// </summary>
	public void REQ_BUY_WAREHOUSE(int index)
	{
		BuySlotTask buySlotTask = new BuySlotTask(index);
		buySlotTask.Start();
	}

	public void REQ_BUY_BAG(int index)
	{
		KSlotShopData slotShopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetSlotShopData(index);
		// Refuses locally when the price exceeds the diamonds held: a price of 100 with 80
		// diamonds shows a message and returns, while 100 with 100 goes ahead.
		if (slotShopData.m_price > KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "다이아가 부족합니다.", null, null, false);
			return;
		}
		BuySlotTask buySlotTask = new BuySlotTask(index);
		buySlotTask.Start();
	}

	public void REQ_CHAT_MESSAGE(byte type, string msg)
	{
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_CHAT_MSG(type, msg));
	}

	/// <summary>
	/// Enters the named channel; REQ_ENTER_COMMUNITY starts the same task with the last community
	/// the user entered.
	/// </summary>
	public void REQ_ENTER_CHANNEL(string channelName)
	{
		EnterCommunityTask enterCommunityTask = new EnterCommunityTask(0, channelName);
		enterCommunityTask.Start();
	}

	public void REQ_PACKAGE_REWARD(ulong packageID, int packageIdx, int rewardIdx)
	{
		RewardPackageTask rewardPackageTask = new RewardPackageTask(packageID, packageIdx, rewardIdx);
		rewardPackageTask.Start();
	}

	public void REQ_MY_ITEM_INFOS()
	{
		GetMyItemInfoTask getMyItemInfoTask = new GetMyItemInfoTask();
		getMyItemInfoTask.Start();
	}

	public void REQ_PACKAGE_STATUS_INFO()
	{
		GetPackageInfoTask getPackageInfoTask = new GetPackageInfoTask();
		getPackageInfoTask.Start();
	}

	public void REQ_PACKAGE_LIST()
	{
		// The shop manager is cleared before the request, so entries from an earlier request are
		// gone before the new one starts.
		KMonoSingletonGeneratable<KShopManager>.Instance.Clear();
		EnterPackageShopTask enterPackageShopTask = new EnterPackageShopTask();
		enterPackageShopTask.Start();
	}

	public void REQ_SHOP_LIST()
	{
		// Clears the shop manager the same way as REQ_PACKAGE_LIST, before the shop list request.
		KMonoSingletonGeneratable<KShopManager>.Instance.Clear();
		EnterShopTask enterShopTask = new EnterShopTask();
		enterShopTask.Start();
	}

	public void REQ_BUY_PACKAGE(int index)
	{
		BuyShopPackageTask buyShopPackageTask = new BuyShopPackageTask(index);
		buyShopPackageTask.Start();
	}

	public void REQ_BUY(int index)
	{
		BuyShopItemTask buyShopItemTask = new BuyShopItemTask(index);
		buyShopItemTask.Start();
	}

	/// <summary>
	/// Holds m_lockRankRequest true for 3600 seconds of scaled game time via WaitForSeconds, then
	/// clears it.
	/// </summary>
	private IEnumerator CoRankRequestDelay()
	{
		m_lockRankRequest = true;
		yield return new WaitForSeconds(3600f);
		m_lockRankRequest = false;
	}

	/// <summary>
	/// Clears the stored rankings and requests the ranking type currently selected in the rank
	/// manager.
	/// </summary>
	public void REQ_RANK()
	{
		KMonoSingletonGeneratable<KRankManager>.Instance.Clear();
		int rankType = (int)KMonoSingletonGeneratable<KRankManager>.Instance.CurrentType;
		GetRankingInfoTask getRankingInfoTask = new GetRankingInfoTask(rankType);
		getRankingInfoTask.Start();
	}

	public void REQ_ENCHANT(ushort slotIndex)
	{
		// Enchants by slot index alone; the item ID and the second argument are passed as zero.
		EnchantItemTask enchantItemTask = new EnchantItemTask(0uL, 0, slotIndex);
		enchantItemTask.Start();
	}

	/// <summary>
	/// Same pattern with a 1200-second hold; REQ_MAIL_LIST uses it to limit mail fetches to one per
	/// 20 minutes of scaled time.
	/// </summary>
	private IEnumerator CoMailRequestDelay()
	{
		m_lockMailRequest = true;
		yield return new WaitForSeconds(1200f);
		m_lockMailRequest = false;
	}

	/// <summary>
	/// Fetches mail only when the lock is clear, resetting the notice count and starting the lock;
	/// within the lock window it only opens the mail UI.
	/// </summary>
	public void REQ_MAIL_LIST()
	{
		if (!m_lockMailRequest)
		{
			KMonoSingletonGeneratable<KMailManager>.Instance.NoticeMailCount = 0;
			GetMyMailInfoTask getMyMailInfoTask = new GetMyMailInfoTask();
			getMyMailInfoTask.Start();
			// StartCoroutine with a string looks the method up by name, so renaming
			// CoMailRequestDelay requires changing this string too.
			StartCoroutine("CoMailRequestDelay");
		}
		else
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMail();
		}
	}

	public void REQ_RECEIVE_MAIL(ulong mailID)
	{
		ReceiveMailItemTask receiveMailItemTask = new ReceiveMailItemTask(mailID);
		receiveMailItemTask.Start();
	}

	public void REQ_ACHIEVE(int achieveType)
	{
		ReceiveAchievementRecompenseTask receiveAchievementRecompenseTask = new ReceiveAchievementRecompenseTask(achieveType);
		receiveAchievementRecompenseTask.Start();
	}

	public void SND_BEGIN_AD()
	{
		// Sends the ad-start notice directly with a fixed argument of 0; REQ_END_AD completes it
		// through a task.
		KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send(new HS_C_Packet.SND_C2HS_BEGIN_AD(0));
	}

	public void REQ_END_AD(int index)
	{
		EndADTask endADTask = new EndADTask(index);
		endADTask.Start();
	}

	public void REQ_GAMBLE(int index)
	{
		GambleItemTask gambleItemTask = new GambleItemTask(index);
		gambleItemTask.Start();
	}

	public void REQ_ENTER_TOWER(int floor)
	{
		EnterChallengeTowerTask enterChallengeTowerTask = new EnterChallengeTowerTask((ushort)floor);
		enterChallengeTowerTask.Start();
	}

	public void REQ_TOWER_REWARD(int floor)
	{
		RewardChallengeTowerTask rewardChallengeTowerTask = new RewardChallengeTowerTask((ushort)floor);
		rewardChallengeTowerTask.Start();
	}

	public void REQ_LEAVE_TOWER(int floor, bool isClear)
	{
		LeaveChallengeTowerTask leaveChallengeTowerTask = new LeaveChallengeTowerTask((ushort)floor, isClear);
		leaveChallengeTowerTask.Start();
	}

	public void REQ_QUEST_REWARD(int questIndex)
	{
		RewardQuestTask rewardQuestTask = new RewardQuestTask(questIndex);
		rewardQuestTask.Start();
	}

	public void REQ_COUPON(string coupon)
	{
		UseCuponTask useCuponTask = new UseCuponTask(coupon);
		useCuponTask.Start();
	}

	public void REQ_EVENT_LIST()
	{
		KMonoSingletonGeneratable<KEventManager>.Instance.Clear();
		GetEventListTask getEventListTask = new GetEventListTask();
		getEventListTask.Start();
	}

	public void REQ_ENTER_COMMUNITY()
	{
		// Clears the event manager, then re-enters the community the user last entered.
		KMonoSingletonGeneratable<KEventManager>.Instance.Clear();
		EnterCommunityTask enterCommunityTask = new EnterCommunityTask(0, KMonoSingletonGeneratable<KMy>.Instance.User.m_lastEnteredCommunity);
		enterCommunityTask.Start();
	}

	public void REQ_EVENT_REWARD(ulong eventID, int dayIndex)
	{
		RecompenseEventItemTask recompenseEventItemTask = new RecompenseEventItemTask(eventID, dayIndex);
		recompenseEventItemTask.Start();
	}

	/// <summary>
	/// Starts one equip task for each pet in the user's pet dictionary, each with 1 as the first
	/// argument; with no pets, nothing is started.
	/// </summary>
	public void REQ_EQUIP_PET()
	{
		Dictionary<ulong, W2MercenaryInfo>.Enumerator enumerator = KMonoSingletonGeneratable<KMy>.Instance.User.m_pets.GetEnumerator();
		while (enumerator.MoveNext())
		{
			W2MercenaryInfo value = enumerator.Current.Value;
			EquipMercenaryTask equipMercenaryTask = new EquipMercenaryTask(1, value.m_mercenaryId);
			equipMercenaryTask.Start();
		}
	}

	/// <summary>
	/// Passes the purchase data and signature to the task; REQ_PURCHASE_DEV sends a transaction ID,
	/// product ID and order ID instead.
	/// </summary>
	public void REQ_PURCHASE(int index, string purchaseData, string signature)
	{
		BuyItemCheckVillTask buyItemCheckVillTask = new BuyItemCheckVillTask(index, purchaseData, signature);
		buyItemCheckVillTask.Start();
	}

	public void REQ_PURCHASE_DEV(int index, ulong trasactionId, string productId, string orderId)
	{
		BuyItemCheckBillDEVTask buyItemCheckBillDEVTask = new BuyItemCheckBillDEVTask(index, trasactionId, productId, orderId);
		buyItemCheckBillDEVTask.Start();
	}

	/// <summary>
	/// Sets up a player entirely from KConfig and local data, with no server: the user fields, one
	/// champion with ID 1, a starting weapon, potions and random items, and then the first scene.
	/// </summary>
	public void D_Login()
	{
		KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;
		KConfig instance = KMonoSingletonGeneratable<KConfig>.Instance;
		user.m_PID = instance.m_PID;
		user.m_ID = 100uL;
		user.m_name = instance.m_userName;
		user.m_userLevel = instance.m_userLevel;
		user.m_diamond = instance.m_userDiamond;
		user.m_gold = instance.m_userGold;
		// The warehouse size is m_warehouseCount times WAREHOUSE_SLOT_MAX_COUNT, so a count of 2
		// with a maximum of 8 gives 16 slots; bag slots below are computed the same way.
		user.m_warehouseCount = instance.m_cfgData.m_warehouseCount * DEFINE.WAREHOUSE_SLOT_MAX_COUNT;
		user.m_currentChampID = instance.m_currentChampionID;
		KChampionInfo kChampionInfo = new KChampionInfo();
		kChampionInfo.m_ID = 1uL;
		kChampionInfo.m_index = 1;
		kChampionInfo.m_level = 1;
		kChampionInfo.m_difficulty = 1;
		kChampionInfo.m_maxBagCount = instance.m_cfgData.m_bagCount;
		kChampionInfo.m_bagSlotCount = instance.m_cfgData.m_bagCount * DEFINE.BAG_SLOT_MAX_COUNT;
		user.m_currentChampion = kChampionInfo;
		KChampData champData = KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData(kChampionInfo.m_index);
		// Creates the status only if the new champion info has none yet, then overwrites its four
		// stats from the champion data.
		if (kChampionInfo.m_status == null)
		{
			kChampionInfo.m_status = new HeroStatus();
		}
		kChampionInfo.m_status.m_str = champData.m_str;
		kChampionInfo.m_status.m_dex = champData.m_dex;
		kChampionInfo.m_status.m_vit = champData.m_vit;
		kChampionInfo.m_status.m_int = champData.m_int;
		kChampionInfo.SetEnchantLevel(eITEM_CATEGORY.WEAPON, 1L);
		kChampionInfo.SetEnchantLevel(eITEM_CATEGORY.WEAR, 1L);
		kChampionInfo.SetEnchantLevel(eITEM_CATEGORY.ACCESSORY, 1L);
		// Builds the starting weapon from the champion data's weapon index, marks it equipped and
		// identified, and equips it in the weapon slot.
		KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(champData.m_weaponIndex);
		KItem kItem = new KWeaponItem();
		kItem.InitItem(itemData);
		kItem.m_ID = KMonoSingletonGeneratable<KItemGenerator>.Instance.GetUniqueID();
		kItem.m_champID = kChampionInfo.m_ID;
		kItem.m_index = itemData.m_index;
		kItem.m_count = 1;
		kItem.m_equiped = true;
		kItem.m_identify = true;
		kChampionInfo.Equip(eITEM_SLOT.WEAPON, kItem);
		// Add throws if ID 1 is already in m_champions, so this runs only once per user object.
		user.m_champions.Add(kChampionInfo.m_ID, kChampionInfo);
		// Reads the current champion again by m_currentChampID; TryGetValue sets it to null when
		// that ID is not 1, the only champion added here.
		user.m_champions.TryGetValue(user.m_currentChampID, out user.m_currentChampion);
		// The two potion stacks use fixed item indexes, with counts taken from the config.
		user.AddWarehouse(KMonoSingletonGeneratable<KItemGenerator>.Instance.GetConsumableItem(900004, KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_HpPotionCount));
		user.AddWarehouse(KMonoSingletonGeneratable<KItemGenerator>.Instance.GetConsumableItem(900006, KMonoSingletonGeneratable<KConfig>.Instance.m_cfgData.m_MpPotionCount));
		// Ten random items are added on top of the potions.
		for (int i = 0; i < 10; i++)
		{
			user.AddWarehouse(KMonoSingletonGeneratable<KItemGenerator>.Instance.GetRandomItem());
		}
		// m_usePrologue chooses the first scene: the prologue when set, the lobby otherwise.
		if (KMonoSingletonGeneratable<KConfig>.Instance.m_usePrologue)
		{
			KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.PROLOGUE);
		}
		else
		{
			KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
		}
	}
}
