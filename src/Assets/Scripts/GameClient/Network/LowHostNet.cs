/*
 * Runs the client end of the host-server TCP link: it frames, encrypts and decrypts packets, then
 * applies each server reply to the shared client state in KMy, the managers and the GUI windows.
 * Incoming packets are decrypted after their header and split by group. Group 1 goes to a pending
 * TransactionTask matched by transaction ID, and every other group goes to the HS_C_Receiver built
 * around this object, which leads to the RPC_ handlers below. Traffic is plaintext until
 * RPC_HS2C_CIPHER_KEY installs the cipher pair. After that, the first connection runs login, then
 * fetches user info, then enters the lobby, while a later reconnect sends a re-login using the
 * stored token and room ID. Each outgoing packet carries a sequence number that Initialize resets.
 */
using UnityEngine;
using KNetLib;
using HS_C_Packet;
using System;
using TypeDefine;
using System.Collections.Generic;

namespace PelveVio
{
	/// <summary>
	/// Acts as the TcpNetManager for the host connection and as the handler object that its own
	/// HS_C_Receiver is given, so every non-transaction packet read in OnRecvMessage ends up being
	/// applied by this instance.
	/// </summary>
	public class LowHostNet : TcpNetManager, HS_C_ReceiveHandle
	{
		/// <summary>
		/// Created once in the constructor and kept for the life of the object; OnRecvMessage hands
		/// it every packet whose group is not 1.
		/// </summary>
		private HS_C_Receiver	m_receiver		= null;

		/// <summary>
		/// Null until a cipher key arrives; while it is null, EncryptPacket sends bytes unchanged.
		/// Initialize sets it back to null, so each new connection starts in plaintext.
		/// </summary>
		private Arc4			m_encryptModule	= null;
		/// <summary>
		/// Kept separate from m_encryptModule even though both come from the same key, so incoming
		/// and outgoing bytes never pass through the same Arc4 object. DecryptPacket skips
		/// decryption while this is null.
		/// </summary>
		private Arc4			m_decryptModule	= null;
		/// <summary>
		/// Set by RPC_HS2C_SESSION_KICKED; no code in this class ever clears it.
		/// </summary>
		public bool				m_isKicked		= false;
		/// <summary>
		/// Becomes true when the handshake finishes: on a first connection it is set right after
		/// the cipher key arrives, and on a reconnect it is set only when the re-login reply comes
		/// back. Initialize clears it.
		/// </summary>
		public bool				m_isInitComplete = false;

		/// <summary>
		/// Shared by whichever threads build packets, so it is only advanced through
		/// Interlocked.Increment in InitializePacket. Initialize resets it to 0, so the first
		/// packet on a connection carries 1.
		/// </summary>
		protected volatile int	m_sequenceNumber = 0;

		/// <summary>
		/// The receiver is given this instance so it can call the RPC_ handlers of this object.
		/// </summary>
		public LowHostNet()
		{
			m_receiver = new HS_C_Receiver(this);
		}

		/// <summary>
		/// Answers a server keep-alive with a client keep-alive. The reply goes through the host
		/// connection stored on KNetwork, not necessarily through this instance directly.
		/// </summary>
		public void RPC_HS2C_KEEP_ALIVE()
		{
			KMonoSingletonGeneratable<KNetwork>.Instance.m_hostNet.Send( new SND_C2HS_KEEP_ALIVE(0) );
		}

		public void RPC_HS2C_USER_KEEP_ALIVE()
		{
		}

		public void RPC_HS2C_CHECK_VERSION(ref PKT_HS2C_CHECK_VERSION pkt)
		{
		}

		/// <summary>
		/// Key handshake. The packet names a built-in special key by index, and that key decrypts
		/// the session key carried in the packet. Both stream objects are then built from the
		/// decrypted key, and the next step depends on whether this is a first connection or a
		/// reconnect.
		/// </summary>
		public void RPC_HS2C_CIPHER_KEY(ref PKT_HS2C_CIPHER_KEY pkt)
		{
			// Looks up the built-in key for the index the server chose; Arc4SpecialKey.size gives
			// its length in the next step.
			byte[] sek = Arc4SpecialKey.Get(pkt.m_specialkeyIndex);

			Arc4 sekModule = new Arc4(ref sek, Arc4SpecialKey.size);

			// ToArray gives a fresh byte array whose length equals m_cipherKey.Count; the next
			// line decrypts that array in place by passing it as both source and destination.
			byte[] key = pkt.m_cipherKey.ToArray();
			sekModule.Decrypt(ref key, ref key, 0, pkt.m_cipherKey.Count);

			// Both objects are built from the same decrypted bytes but are distinct instances, one
			// per direction. From here on, EncryptPacket and DecryptPacket stop passing bytes
			// through unchanged.
			m_encryptModule = new Arc4(ref key, pkt.m_cipherKey.Count);
			m_decryptModule = new Arc4(ref key, pkt.m_cipherKey.Count);

			// isSecondConnect is only set to true by a successful RPC_HS2C_GET_MY_INFO. So this
			// branch runs only after the user has already reached the lobby once, and it resumes
			// that session rather than logging in again.
			if (KNetwork.Instance.isSecondConnect)
			{
				KUser user = KMy.Instance.User;
				// Sends the room ID and game token that RPC_HS2C_USER_LOGIN stored earlier.
				// m_isInitComplete stays false until RPC_HS2C_USER_RE_LOGIN answers.
				KNetwork.Instance.m_hostNet.Send(new SND_C2HS_USER_RE_LOGIN(user.m_hostRoomID, KNetwork.Instance.accountId, user.m_gameToken));
			}
			else
			{
				KUser user = KMy.Instance.User;

				// On a first connection the link counts as ready as soon as the keys exist, and
				// the login itself runs as a transaction task whose reply arrives through
				// RPC_HS2C_USER_LOGIN.
				KNetwork.Instance.m_hostNet.m_isInitComplete = true;

				UserLoginTask userLoginTask = new UserLoginTask(KNetwork.Instance.accountId, KNetwork.Instance.otpKey, KNetwork.Instance.m_hostRoomId);
				userLoginTask.Start();
			}

			// Reached on both branches, so any successful key exchange resets the disconnect
			// counter kept on KNetwork.
			KNetwork.Instance.disconnectedCount = 0;
		}

		/// <summary>
		/// Handles a forced disconnect. The loading indicator is forced off so the message box is
		/// not hidden behind it, and the kicked flag is set. The message box quits the application
		/// when it is closed, whichever text it shows.
		/// </summary>
		public void RPC_HS2C_SESSION_KICKED(ref PKT_HS2C_SESSION_KICKED pkt)
		{
			KMonoSingletonGeneratable<KIndicator>.Instance.ForcedDeactive();

			KNetwork.Instance.m_hostNet.m_isKicked = true;
			// The kick code is turned into display text through the data tables. When no text
			// exists for the code, the else branch shows the raw numeric code instead, so the user
			// always gets some message.
			string kickCode = KDataManager.Instance.GetKickcode(pkt.m_kickCode);
			if (!string.IsNullOrEmpty(kickCode))
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, KString.Format(@"{0}", kickCode), delegate(GameObject sender) {  KMonoSingleton<KApp>.Instance.Quit(); }, null);
			else
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, KString.Format(@"KickCold : {0}", pkt.m_kickCode), delegate(GameObject sender) {  KMonoSingleton<KApp>.Instance.Quit(); }, null);
		}

		/// <summary>
		/// Only result 0 and result 3 change any state. Both store the game token and host room ID
		/// that a later reconnect sends back in SND_C2HS_USER_RE_LOGIN.
		/// </summary>
		public void RPC_HS2C_USER_LOGIN(ref PKT_HS2C_USER_LOGIN pkt)
		{
			if (pkt.m_result == 0) // 로그인
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken	= pkt.m_gameToken;
				KMonoSingletonGeneratable<KMy>.Instance.User.m_hostRoomID	= pkt.m_hostRoomId;
				
				// Starts the user-info fetch, whose reply RPC_HS2C_GET_MY_INFO moves the client
				// into the lobby.
				GetMyInfoTask task = new GetMyInfoTask();
				task.Start();
			}
			else if (pkt.m_result == 3) // 닉네임 유저
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken	= pkt.m_gameToken;
				KMonoSingletonGeneratable<KMy>.Instance.User.m_hostRoomID	= pkt.m_hostRoomId;
				// Result 3 marks the user for the prologue and sends the title scene to its
				// nickname step instead of fetching user info.
				KMonoSingletonGeneratable<KMy>.Instance.User.m_isPrologue = true;

				// The direct cast requires the current scene to be a KTitleScene when this reply
				// arrives; any other scene makes the cast throw InvalidCastException.
				KTitleScene titleScene = (KTitleScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
				titleScene.SetNextSate(eTITLE_STATE.NICKNAME);
			}
			else if (pkt.m_result == 2)
			{
			}
		}

		/// <summary>
		/// Finishes a reconnect started in RPC_HS2C_CIPHER_KEY. It stores the refreshed token,
		/// marks the link ready and drops every pending transaction task, so replies that belonged
		/// to the old connection can no longer match a task.
		/// </summary>
		public void RPC_HS2C_USER_RE_LOGIN(ref PKT_HS2C_USER_RE_LOGIN pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.m_gameToken = pkt.m_gameToken;
			KNetwork.Instance.m_hostNet.m_isInitComplete = true;

			if (Singleton<TransactionTaskManager>.Instance.GetTransactionTaskCount() != 0)
			{
				Singleton<TransactionTaskManager>.Instance.AllClear();
			}
		}

		/// <summary>
		/// Reply to a nickname request. Result 0 refetches user info and closes KNicknameWindow.
		/// Result 2 keeps the window open and shows a warning box, and any other result does
		/// nothing.
		/// </summary>
		public void RPC_HS2C_INIT_NEW_VI(ref PKT_HS2C_INIT_NEW_VI pkt)
		{
			if (pkt.m_result == 0)
			{
				GetMyInfoTask task = new GetMyInfoTask();
				task.Start();

				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KNicknameWindow));
			}
			else if (pkt.m_result == 2)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, @"주  의", @"이미 사용중인 닉네임입니다.", null, null);
			}
			else
			{
			}
		}

		/// <summary>
		/// Only the two listed results act; any other result value is ignored.
		/// </summary>
		public void RPC_HS2C_ENTER_COMMUNITY(ref PKT_HS2C_ENTER_COMMUNITY pkt)
		{
			switch( (PKT_HS2C_ENTER_COMMUNITY.Result)pkt.m_result)
			{
				case PKT_HS2C_ENTER_COMMUNITY.Result.SUCCESS:
					KMonoSingletonGeneratable<KChattingManager>.Instance.SetChannel(pkt.m_communityName);
					break;
				case PKT_HS2C_ENTER_COMMUNITY.Result.CHANNEL_FULL:
					// When the channel is full, a system line is written into the channel chat and
					// the client then asks to enter a channel again, passing the user's name.
					KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage(eCHATTING_TYPE.CHANNEL, @"System", KString.Format(@"{0} 채널에 인원이 가득 차 입장하지 못했습니다.", pkt.m_communityName), KChattingManager.GetLocalTimeStamp());
					KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_CHANNEL(KMonoSingletonGeneratable<KMy>.Instance.User.m_name);
					break;
			}
		}

		public void RPC_HS2C_COMMUNITY_USER_COUNT(ref PKT_HS2C_COMMUNITY_USER_COUNT pkt)
		{
		}

		/// <summary>
		/// Notice-type messages appear twice, as a pop-up simple message and as a chat line. Every
		/// message, whatever its m_chatType, is stored under eCHATTING_TYPE.CHANNEL.
		/// </summary>
		public void RPC_HS2C_CHAT_MSG(ref PKT_HS2C_CHAT_MSG pkt)
		{
			if (pkt.m_chatMsg.m_chatType == (byte)eCHATTING_TYPE.NOTICE)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(string.Empty, pkt.m_chatMsg.m_chatMsg);
			}

			KMonoSingletonGeneratable<KChattingManager>.Instance.AddChatMessage(eCHATTING_TYPE.CHANNEL, pkt.m_chatMsg.m_senderName, pkt.m_chatMsg.m_chatMsg, pkt.m_chatMsg.m_timeStamp);
		}

		public void RPC_HS2C_CHAT_MSG_ITEM(ref PKT_HS2C_CHAT_MSG_ITEM pkt)
		{
		}

		/// <summary>
		/// Copies the account fields into the shared KUser, overwriting earlier values.
		/// </summary>
		public void RPC_HS2C_GET_MY_ACCOUNT_INFO(ref PKT_HS2C_GET_MY_ACCOUNT_INFO pkt)
		{
			KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;

			user.m_ID = pkt.m_accountInfo.m_accountId;
			user.m_name = pkt.m_accountInfo.m_name;

			user.m_diamond = pkt.m_accountInfo.m_cash;
			user.m_gold = pkt.m_accountInfo.m_gold;
			user.m_warehouseCount = pkt.m_accountInfo.m_storageCount;

			user.m_lastEnteredCommunity = pkt.m_accountInfo.m_lastChatChannel;

			user.m_vPoint = pkt.m_accountInfo.m_vPoint;

			// A positive vPoint marks the user as paying and turns on auto skill. A value of 0
			// leaves both settings as they were instead of switching them off.
			if (pkt.m_accountInfo.m_vPoint > 0)
			{
				user.m_paymentUser = true;
				KMonoSingletonGeneratable<KSettingManager>.Instance.AutoSkillEnable = true;
			}
		}

		public void RPC_HS2C_GET_MY_ACHIEVEMENT_INFO(ref PKT_HS2C_GET_MY_ACHIEVEMENT_INFO pkt)
		{
			for (int idx = 0; idx < pkt.m_achievementInfo.Count; ++idx)
			{
				W2AchievementInfo achievementInfo = pkt.m_achievementInfo[idx];
			}
		}

		/// <summary>
		/// Finds or creates the champion entry keyed by hero ID, so a repeated reply for the same
		/// hero updates the same KChampionInfo object. That object becomes the user's current
		/// champion.
		/// </summary>
		public void RPC_HS2C_GET_MY_HERO_INFO(ref PKT_HS2C_GET_MY_HERO_INFO pkt)
		{
			KUser user = KMonoSingletonGeneratable<KMy>.Instance.User;

			KChampionInfo champInfo = null;
			if (!user.m_champions.TryGetValue(pkt.m_heroInfo.m_heroId, out champInfo))
			{
				champInfo = new KChampionInfo();
				user.m_champions.Add(pkt.m_heroInfo.m_heroId, champInfo);
			}

			// The chained assignment gives the champion's m_ID and the user's current champion ID
			// the same hero ID.
			user.m_currentChampID = champInfo.m_ID = pkt.m_heroInfo.m_heroId;

			user.m_ID = pkt.m_heroInfo.m_accountId;
			champInfo.m_index = (int)pkt.m_heroInfo.m_heroIndex;
			champInfo.m_level = pkt.m_heroInfo.m_heroLevel;
			champInfo.EXP = pkt.m_heroInfo.m_exp;

			// Integer division gives the number of whole bags; for example, 45 slots with a
			// per-bag maximum of 20 gives 2. m_bagSlotCount on the next line keeps the raw slot
			// count.
			champInfo.m_maxBagCount = (pkt.m_heroInfo.m_travelBagSlotCount / DEFINE.BAG_SLOT_MAX_COUNT);
			champInfo.m_bagSlotCount = pkt.m_heroInfo.m_travelBagSlotCount;
			champInfo.m_remainStatCount = pkt.m_heroInfo.m_statPoint;
			champInfo.m_portalFloor = pkt.m_heroInfo.m_worldInfo.m_portalFloor;
			champInfo.m_clearFloorNumber = pkt.m_heroInfo.m_worldInfo.m_topFloor;
			champInfo.m_currentFloor = pkt.m_heroInfo.m_worldInfo.m_currentFloor;
			champInfo.m_challengeTowerFloor = pkt.m_heroInfo.m_towerInfo.m_clearFloor;
			champInfo.m_challengeTowerRewardFloor = pkt.m_heroInfo.m_towerInfo.m_lastRewardFloor;

			champInfo.m_status = pkt.m_heroInfo.m_statusInfo;
			user.m_currentChampion = champInfo;
		}

		public void RPC_HS2C_GET_HERO_QUEST_INFO(ref PKT_HS2C_GET_HERO_QUEST_INFO pkt)
		{
			KMonoSingletonGeneratable<KQuestManager>.Instance.SetQuest(pkt.m_questInfo.m_questIndex, pkt.m_questInfo.m_questProgress);
			if (null != KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();
			}
		}

		public void RPC_HS2C_GET_MERCENARY_LIST(ref PKT_HS2C_GET_MERCENARY_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_mercenaryList.Count; ++idx)
			{
				W2MercenaryInfo petInfo = pkt.m_mercenaryList[idx];
				KMonoSingletonGeneratable<KMy>.Instance.User.AddPetInfo(petInfo);
			}
		}

		/// <summary>
		/// Rebuilds equipped items for the current champion. An item the champion already has
		/// equipped, found by item ID, is refreshed in place and not equipped again. A new item is
		/// created from its data-table category, filled in, and then equipped into the server's
		/// slot.
		/// </summary>
		public void RPC_HS2C_GET_MY_EQUIP_ITEMS(ref PKT_HS2C_GET_MY_EQUIP_ITEMS pkt)
		{
			KChampionInfo champInfo = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
			for (int idx = 0; idx < pkt.m_equipItems.Count; ++idx)
			{
				W2EquipItem equipItemInfo = pkt.m_equipItems[idx];
				KItem equipItem = null;
				// An item index of 0 marks an empty slot entry, so the entry is skipped before any
				// data-table lookup.
				int itemIndex = (int)equipItemInfo.m_item.m_itemBase.m_itemIndex;
				if(itemIndex == 0)
					continue;
				KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);
				// True means the item is already equipped. Only when the lookup below returns null
				// does it become false, and that false value is what makes the final block call
				// Equip.
				bool isAdditionalOption = true;
				equipItem = champInfo.GetEquipItem(equipItemInfo.m_item.m_itemBase.m_itemId);
				if (equipItem == null)
				{
					isAdditionalOption = false;
					switch (itemData.m_category)
					{
						case eITEM_CATEGORY.WEAPON:
							equipItem = new KWeaponItem();
							break;
						case eITEM_CATEGORY.WEAR:
							equipItem = new KArmorItem();
							break;
						case eITEM_CATEGORY.ACCESSORY:
							equipItem = new KAccessoryItem();
							break;
					}
				}

				equipItem.m_ID = equipItemInfo.m_item.m_itemBase.m_itemId;
				equipItem.m_type = (eITEM_TYPE)equipItemInfo.m_item.m_itemBase.m_itemType;
				equipItem.m_class = (eITEM_CLASS)equipItemInfo.m_item.m_itemBase.m_itemClass;
				equipItem.m_champID = champInfo.m_ID;
				equipItem.m_index = itemIndex;
				equipItem.m_count = equipItemInfo.m_item.m_itemBase.m_itemCount;
				equipItem.m_equiped = true;
				equipItem.m_identify = true;
				// The displayed level is the sum of the two server fields; for example, an origin
				// of 10 and a level of 3 give 13.
				equipItem.m_level = equipItemInfo.m_item.m_itemOrigen + equipItemInfo.m_item.m_itemLevel;
				equipItem.m_performanceValue = equipItemInfo.m_item.m_itemPerformance;
				equipItem.m_performanceValue2 = equipItemInfo.m_item.m_itemPerformance2;

				// Options are cleared before being rebuilt from the packet, so refreshing an
				// already equipped item replaces its options rather than adding copies.
				equipItem.m_options.Clear();
				for (int cntOption = 0; cntOption < equipItemInfo.m_item.m_options.Count; ++cntOption)
				{
					ItemOption itemOptionInfo = equipItemInfo.m_item.m_options[cntOption];
					KOption option = null;
					KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)itemOptionInfo.m_optionIndex);
					// The option object's concrete class is chosen by the option type from the
					// data table; each option then gets its two values in a fixed order before
					// Init binds it to the item data and the owning item.
					KOptionGenerator.GenerateOption(optionData.m_type, out option);
					option.m_index = optionData.m_index;
					option.m_values.Add(itemOptionInfo.m_optionValue);
					option.m_values.Add(itemOptionInfo.m_optionValue2);
					option.Init(null, itemData, equipItem);
					equipItem.m_options.Add(option);
				}

				// InitItem runs after the options are attached, so it sees the full option list.
				equipItem.InitItem(itemData);

				if (isAdditionalOption == false)
				{
					// The server's slot index is one higher than the eITEM_SLOT value; for
					// example, slot index 1 maps to enum value 0.
					eITEM_SLOT slot = (eITEM_SLOT)(equipItemInfo.m_slotIndex - 1);
					equipItem.m_slotIndex = (ushort)(int)equipItem.m_type;
					champInfo.Equip(slot, equipItem);
				}
			}
		}

		/// <summary>
		/// Fills the warehouse with items that do not stack. Unidentified items are built only from
		/// their type and get a minimal set of fields. Identified items are looked up by item ID
		/// and updated in place, or created from their data-table category, and only newly created
		/// ones are added to the warehouse.
		/// </summary>
		public void RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS(ref PKT_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS pkt)
		{
			for (int idx = 0; idx < pkt.m_storageItems.Count; ++idx)
			{
				W2Item itemInfo = pkt.m_storageItems[idx];
				KItem item = null;

				int itemIndex = (int)itemInfo.m_itemBase.m_itemIndex;
				// An m_isIdentifyed value of 0 takes the unidentified path. That path never reads
				// item data, so it does not set count, level, options or m_champID.
				if (itemInfo.m_isIdentifyed == 0)
				{
					eITEM_TYPE itemType = (eITEM_TYPE)itemInfo.m_itemBase.m_itemType;
					switch (itemType)
					{
						case eITEM_TYPE.WEAPON: item = new KWeaponItem(); break;
						case eITEM_TYPE.ARMOR: 
						case eITEM_TYPE.HELMET: 
						case eITEM_TYPE.BOOTS: 
						case eITEM_TYPE.GLOVES: item = new KArmorItem(); break;
						case eITEM_TYPE.NECKLACE: 
						case eITEM_TYPE.EARRING: 
						case eITEM_TYPE.RING: item = new KAccessoryItem(); break;
						case eITEM_TYPE.CONSUMABLE: item = new KConsumableItem(); break;
					}


					item.m_ID = itemInfo.m_itemBase.m_itemId;

					item.m_index = (int)itemInfo.m_itemBase.m_itemIndex;
					item.m_type = itemType;
					item.m_class = (eITEM_CLASS)itemInfo.m_itemBase.m_itemClass;

					item.m_identify = false;
					item.m_equiped = false;
					item.m_isLock = (1 == itemInfo.m_itemBase.m_prohibitionOfSales);


					// Unidentified entries are added every time, without checking whether the
					// warehouse already holds that item ID.
					KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(item);
				}
				else
				{
					KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

					item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemInfo.m_itemBase.m_itemId);
					// True means the warehouse already holds this item ID; the item is then
					// refreshed in place, and the AddWarehouse call at the end is skipped so it is
					// not added twice.
					bool isAdditionalOption = true;
					if (item == null)
					{
						isAdditionalOption = false;
						switch (itemData.m_category)
						{
							case eITEM_CATEGORY.WEAPON:
								item = new KWeaponItem();
								break;
							case eITEM_CATEGORY.WEAR:
								item = new KArmorItem();
								break;
							case eITEM_CATEGORY.ACCESSORY:
								item = new KAccessoryItem();
								break;
							case eITEM_CATEGORY.CONSUMABLE:
								item = new KConsumableItem();
								break;
						}
					}

					eITEM_TYPE itemType = (eITEM_TYPE)itemInfo.m_itemBase.m_itemType;
					item.m_ID = itemInfo.m_itemBase.m_itemId;
					item.m_type = itemType;
					item.m_class = (eITEM_CLASS)itemInfo.m_itemBase.m_itemClass;
					item.m_champID = 0;
					item.m_index = itemIndex;
					item.m_count = itemInfo.m_itemBase.m_itemCount;
					item.m_equiped = false;
					item.m_identify = true;
					item.m_level = itemInfo.m_itemOrigen + itemInfo.m_itemLevel;
					item.m_isLock = (1 == itemInfo.m_itemBase.m_prohibitionOfSales);

					// The options are cleared and rebuilt from the packet on every refresh, in the
					// same way as for equipped items.
					item.m_options.Clear();
					item.m_performanceValue = itemInfo.m_itemPerformance;
					item.m_performanceValue2 = itemInfo.m_itemPerformance2;
					for (int cntOption = 0; cntOption < itemInfo.m_options.Count; ++cntOption)
					{
						ItemOption itemOptionInfo = itemInfo.m_options[cntOption];
						KOption option = null;
						KOptionData optionData = KMonoSingletonGeneratable<KDataManager>.Instance.GetOptionData((int)itemOptionInfo.m_optionIndex);
						KOptionGenerator.GenerateOption(optionData.m_type, out option);
						option.m_index = optionData.m_index;
						option.m_values.Add(itemOptionInfo.m_optionValue);
						option.m_values.Add(itemOptionInfo.m_optionValue2);
						option.Init(null, itemData, item);
						item.m_options.Add(option);
					}

					item.InitItem(itemData);

					// The slot index of a stored item is set to its item type number, the same
					// rule used for equipped items.
					item.m_slotIndex = (ushort)(int)item.m_type;
					if (isAdditionalOption == false)
						KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(item);
				}
			}
		}

		public void RPC_HS2C_GET_MY_STORAGE_NONSTACK_ITEMS_END()
		{
		}

		/// <summary>
		/// Syncs stackable warehouse items. An item ID already in the warehouse only has its count
		/// changed, and a count of 0 removes it. An unknown ID produces a new item from its
		/// data-table category, with no options.
		/// </summary>
		public void RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS(ref PKT_HS2C_GET_MY_STORAGE_STACK_ITEMS pkt)
		{
			for (int idx = 0; idx < pkt.m_storageItems.Count; ++idx)
			{
				W2SimpleItem itemInfo = pkt.m_storageItems[idx];
				KItem item = null;

				int itemIndex = (int)itemInfo.m_itemIndex;

				KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);
				KItem normalItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(itemInfo.m_itemId);
				if (normalItem != null)
				{
					// A zero count is how the server reports that an existing stack is used up;
					// continue skips the rest of the loop for that entry.
					if (itemInfo.m_itemCount == 0)
					{
						KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(normalItem);
						continue;
					}
					else
					{
						normalItem.m_count = itemInfo.m_itemCount;
					}
				}
				else
				{
					if (item == null)
					{
						switch (itemData.m_category)
						{
							case eITEM_CATEGORY.WEAPON:
								item = new KWeaponItem();
								break;
							case eITEM_CATEGORY.WEAR:
								item = new KArmorItem();
								break;
							case eITEM_CATEGORY.ACCESSORY:
								item = new KAccessoryItem();
								break;
							case eITEM_CATEGORY.CONSUMABLE:
								item = new KConsumableItem();
								break;
						}

						// The new item is added to the warehouse before its fields are filled in;
						// that works because the same object is then filled in through the item
						// variable.
						KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(item);
					}

					eITEM_TYPE itemType = (eITEM_TYPE)itemInfo.m_itemType;
					item.m_ID = itemInfo.m_itemId;
					item.m_type = itemType;
					item.m_class = (eITEM_CLASS)itemInfo.m_itemClass;
					item.m_champID = 0;
					item.m_index = itemIndex;
					item.m_count = itemInfo.m_itemCount;
					item.m_equiped = false;
					item.m_identify = true;
					// Stack items are always stored unlocked with m_isLock false, unlike non-stack
					// items, which take the packet's sale-prohibition flag.
					item.m_isLock = false;

					item.InitItem(itemData);
				}
			}
		}

		public void RPC_HS2C_GET_MY_STORAGE_STACK_ITEMS_END()
		{
		}

		/// <summary>
		/// Fills the current champion's travel bag. Each entry becomes a new item added with
		/// ChampInfo.AddInventory, and there is no lookup for an item already there. An item index
		/// of 0 marks an unidentified item that is built from its type alone.
		/// </summary>
		public void RPC_HS2C_GET_MY_TRAVELBAG_ITEMS(ref PKT_HS2C_GET_MY_TRAVELBAG_ITEMS pkt)
		{
			for (int idx = 0; idx < pkt.m_storageItems.Count; ++idx)
			{
				W2SimpleItem itemInfo = pkt.m_storageItems[idx];
				KItem item = null;

				int itemIndex = (int)itemInfo.m_itemIndex;
				// In this packet an index of 0 means unidentified, while the storage packet uses a
				// separate m_isIdentifyed flag for the same purpose.
				if (itemIndex == 0)
				{
					eITEM_TYPE itemType = (eITEM_TYPE)itemInfo.m_itemType;
					switch (itemType)
					{
						case eITEM_TYPE.WEAPON: item = new KWeaponItem(); break;
						case eITEM_TYPE.ARMOR:
						case eITEM_TYPE.HELMET:
						case eITEM_TYPE.BOOTS:
						case eITEM_TYPE.GLOVES: item = new KArmorItem(); break;
						case eITEM_TYPE.NECKLACE:
						case eITEM_TYPE.EARRING:
						case eITEM_TYPE.RING: item = new KAccessoryItem(); break;
						case eITEM_TYPE.CONSUMABLE: item = new KConsumableItem(); break;
					}

					item.m_ID = itemInfo.m_itemId;
					item.m_type = itemType;
					item.m_class = (eITEM_CLASS)itemInfo.m_itemClass;
					item.m_identify = false;
					item.m_equiped = false;
					item.m_isLock = false;

					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddInventory(item);
				}
				else
				{
					KItemData itemData = KMonoSingletonGeneratable<KDataManager>.Instance.GetItemData(itemIndex);

					if (item == null)
					{
						switch (itemData.m_category)
						{
							case eITEM_CATEGORY.WEAPON:
								item = new KWeaponItem();
								break;
							case eITEM_CATEGORY.WEAR:
								item = new KArmorItem();
								break;
							case eITEM_CATEGORY.ACCESSORY:
								item = new KAccessoryItem();
								break;
							case eITEM_CATEGORY.CONSUMABLE:
								item = new KConsumableItem();
								break;
						}
						// The new item goes into the inventory before its fields are filled in, in
						// the same way as for stack storage items.
						KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddInventory(item);
					}

					eITEM_TYPE itemType = (eITEM_TYPE)itemInfo.m_itemType;
					item.m_ID = itemInfo.m_itemId;
					item.m_type = itemType;
					item.m_class = (eITEM_CLASS)itemInfo.m_itemClass;
					item.m_champID = 0;
					item.m_index = itemIndex;
					item.m_count = itemInfo.m_itemCount;
					item.m_equiped = false;
					item.m_identify = true;
					item.m_isLock = false;

					item.InitItem(itemData);
				}
			}
		}

		public void RPC_HS2C_GET_MY_TRAVELBAG_ITEMS_END()
		{
		}

		/// <summary>
		/// Each server mail is wrapped in a new KMail, so the item and mercenary lists that arrive
		/// later find their mail by ID through KMailManager.GetMail. The lobby refresh is skipped
		/// when no lobby window exists.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_LIST(ref PKT_HS2C_GET_MY_MAIL_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_mailList.Count; ++idx)
			{
				KMail mail = new KMail();
				mail.m_mailInfo = pkt.m_mailList[idx];
				KMonoSingletonGeneratable<KMailManager>.Instance.AddMail(mail);
			}

			if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
			}
		}

		/// <summary>
		/// Attaches each mail item to its mail by mail ID, creating the list the first time. The
		/// mail must already have arrived in RPC_HS2C_GET_MY_MAIL_LIST, because GetMail's result is
		/// used without a null check.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_ITEM_LIST(ref PKT_HS2C_GET_MY_MAIL_ITEM_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_itemList.Count; ++idx)
			{
				W2MailItem mailItemInfo = pkt.m_itemList[idx];
				KMail mail = KMonoSingletonGeneratable<KMailManager>.Instance.GetMail(mailItemInfo.m_mailId);

				if (mail.m_items == null)
					mail.m_items = new List<W2MailItem>();

				mail.AddItem(mailItemInfo);
			}
		}

		/// <summary>
		/// Same pattern as the mail item list, but for mercenaries: it creates the list lazily and
		/// requires the mail to be known already.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_MERCENARY_LIST(ref PKT_HS2C_GET_MY_MAIL_MERCENARY_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_mercenaryList.Count; ++idx)
			{
				W2MailMercenary mailMercenaryInfo = pkt.m_mercenaryList[idx];
				KMail mail = KMonoSingletonGeneratable<KMailManager>.Instance.GetMail(mailMercenaryInfo.m_mailId);

				if (mail.m_mercenarys == null)
					mail.m_mercenarys = new List<W2MailMercenary>();

				mail.m_mercenarys.Add(mailMercenaryInfo);
			}
		}

		/// <summary>
		/// The end marker of the mail sequence, so the mail UI is built only after the list, its
		/// items and its mercenaries have all been received.
		/// </summary>
		public void RPC_HS2C_GET_MY_MAIL_LIST_END(ref PKT_HS2C_GET_MY_MAIL_LIST_END pkt)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIMail();
		}

		/// <summary>
		/// Result 0 is the first-entry path: it sets isSecondConnect, so that later key handshakes
		/// do a re-login, and switches to the lobby. Result 1 skips both steps. Both results then
		/// request the same four data sets: items, package status, events and community.
		/// </summary>
		public void RPC_HS2C_GET_MY_INFO(ref PKT_HS2C_GET_MY_INFO pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.isSecondConnect = true;

				KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);

				KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(@"RPC_HS2C_GET_MY_INFO");

				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MY_ITEM_INFOS();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_STATUS_INFO();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_LIST();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_COMMUNITY();
			}
			else if (pkt.m_result == 1)
			{
				KMonoSingletonGeneratable<KDebugSystem>.Instance.AddMsg(@"RPC_HS2C_GET_MY_INFO");

				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_MY_ITEM_INFOS();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_PACKAGE_STATUS_INFO();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EVENT_LIST();
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_ENTER_COMMUNITY();
			}
		}

		public void RPC_HS2C_GET_MY_ITEM_INFO(ref PKT_HS2C_GET_MY_ITEM_INFO pkt)
		{
		}

		public void RPC_HS2C_READ_ALL_MAIL(ref PKT_HS2C_READ_ALL_MAIL pkt)
		{
		}

		/// <summary>
		/// Each entry joins data from the static shop table (name, image, description, product ID)
		/// with the server's live values (contents, bonus, purchase limit, price). The result is
		/// stored as a new KShopData, leaving the table row unchanged.
		/// </summary>
		public void RPC_HS2C_SELLING_ITEM_LIST(ref PKT_HS2C_SELLING_ITEM_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_sellingItems.Count; ++idx)
			{
				W2SellingItem sellingItemInfo = pkt.m_sellingItems[idx];

				KShopData baseShopData = KMonoSingletonGeneratable<KDataManager>.Instance.GetShopData((int)sellingItemInfo.m_idx);
				KShopData shopData = new KShopData();

				shopData.m_index = (int)sellingItemInfo.m_idx;
				shopData.m_name = baseShopData.m_name;
				shopData.m_imageName = baseShopData.m_imageName;
				shopData.m_description = baseShopData.m_description;

				shopData.m_itemIndex = (int)sellingItemInfo.m_itemIndex;
				shopData.m_itemCount = sellingItemInfo.m_itemCount;
				shopData.m_bonusItemIndex = (int)sellingItemInfo.m_bonusIndex;
				shopData.m_bonusItemCount = sellingItemInfo.m_bonusCount;
				shopData.m_packageIndex = sellingItemInfo.m_packIdx;
				shopData.m_buyPossibleCount = sellingItemInfo.m_buyCnt;
				shopData.m_priceType = sellingItemInfo.m_priceType;
				shopData.m_priceCount = sellingItemInfo.m_price;
				shopData.m_productID = baseShopData.m_productID;

				KMonoSingletonGeneratable<KShopManager>.Instance.AddShopItem(shopData);
			}
		}

		public void RPC_HS2C_ENTER_SHOP(ref PKT_HS2C_ENTER_SHOP pkt)
		{
			// UI input is unblocked before the shop window opens, so the new window can receive
			// input.
			KMonoSingletonGeneratable<KGUI>.Instance.SetBlockUIInput(false);
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIShop();
		}

		/// <summary>
		/// Same table-plus-server merge as the shop list, applied to packages.
		/// </summary>
		public void RPC_HS2C_SELLING_PACKAGE_LIST(ref PKT_HS2C_SELLING_PACKAGE_LIST pkt)
		{
			for (int idx = 0; idx < pkt.m_sellingPackageList.Count; ++idx)
			{
				W2SellingPackageData packageData = pkt.m_sellingPackageList[idx];

				KPackageData baseData = KMonoSingletonGeneratable<KDataManager>.Instance.GetPackageData((int)packageData.m_idx);
				KPackageData newPackageData = new KPackageData();
				newPackageData.m_index			= packageData.m_idx;
				newPackageData.m_name			= baseData.m_name;
				newPackageData.m_imageName		= baseData.m_imageName;
				newPackageData.m_description	= baseData.m_description;

				newPackageData.m_selling			= packageData.m_selling;
				newPackageData.m_groupID			= packageData.m_PackageGroupID;
				newPackageData.m_buyHeroLevelMin	= packageData.m_BuyHeroLevelMin;
				newPackageData.m_buyHeroLevelMax	= packageData.m_BuyHeroLevelMax;
				newPackageData.m_buyFloorLevelMin	= packageData.m_BuyFloorLevelMin;
				newPackageData.m_buyFloorLevelMax	= packageData.m_BuyFloorLevelMax;
				newPackageData.m_priceType			= packageData.m_priceType;
				newPackageData.m_price				= packageData.m_price;
				newPackageData.m_bonusIndex			= packageData.m_bonusIndex;
				newPackageData.m_bonusCount			= packageData.m_bonusCount;
				newPackageData.m_dupulicateBuy		= packageData.m_dupulicateBuy;

				KMonoSingletonGeneratable<KShopManager>.Instance.AddPackageItem(newPackageData);
			}
		}

		public void RPC_HS2C_SELLING_MERCENARY_LIST(ref PKT_HS2C_SELLING_MERCENARY_LIST pkt)
		{
		}

		public void RPC_HS2C_ENTER_PACKAGE_SHOP(ref PKT_HS2C_ENTER_PACKAGE_SHOP pkt)
		{
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIPackage();
		}

		/// <summary>
		/// Only success and a full mailbox produce feedback; any other result is ignored. On
		/// success the goods display is refreshed before the message is shown.
		/// </summary>
		public void RPC_HS2C_BUY_SHOP_ITEM(ref PKT_HS2C_BUY_SHOP_ITEM pkt)
		{
			PKT_HS2C_BUY_SHOP_ITEM.Result result = (PKT_HS2C_BUY_SHOP_ITEM.Result)pkt.m_result;
			switch(result)
			{
				case PKT_HS2C_BUY_SHOP_ITEM.Result.SUCCESS:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"구매한 상품이 [FF9958]우편함[-]으로 지급되었습니다.", null, null, true);
				}
				break;
				case PKT_HS2C_BUY_SHOP_ITEM.Result.OVER_MAX_MAIL:
				{
					//우편함 개수 초과
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"우편함이 가득차 지급할 수 없습니다.", null, null);
				}
				break;
			}
		}

		public void RPC_HS2C_BUY_SHOP_PACKAGE_ITEM(ref PKT_HS2C_BUY_SHOP_PACKAGE_ITEM pkt)
		{
			PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result result = (PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result)pkt.m_result;
			switch(result)
			{
				case PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.SUCCESS:
					break;
				case PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.HAVE_SAME_ITEM:
				{
					//이미 구매한 패키지 입니다.
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"이미 구매한 패키지 입니다", null, null);
				}
				break;
				case PKT_HS2C_BUY_SHOP_PACKAGE_ITEM.Result.OVER_MAX_MAIL:
				{
					//우편함 개수 초과
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"우편함이 가득차 지급할 수 없습니다.", null, null);
				}
				break;
			}
		}

		public void RPC_HS2C_PACKAGE_STATUS_INFO(ref PKT_HS2C_PACKAGE_STATUS_INFO pkt)
		{
			for (int idx = 0; idx < pkt.m_growPackageInfos.Count; ++idx)
			{
				W2PackageInfo packageInfo = pkt.m_growPackageInfos[idx];
				KMonoSingletonGeneratable<KPackageManager>.Instance.AddPackage(packageInfo.m_packageID, packageInfo.m_packageIndex, packageInfo.m_receivedIndex, packageInfo.m_lastRecvTime);
			}
		}

		public void RPC_HS2C_GET_PACKAGE_STATUS_INFO(ref PKT_HS2C_GET_PACKAGE_STATUS_INFO pkt)
		{
		}

		public void RPC_HS2C_ENTER_TOWER(ref PKT_HS2C_ENTER_TOWER pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_enter");
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KTowerWindow));
								
				KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.TOWER);
			}
		}

		public void RPC_HS2C_LEAVE_TOWER(ref PKT_HS2C_LEAVE_TOWER pkt)
		{
			if (pkt.m_result == 0)
			{
				if (pkt.m_clearFloorId != 0)
				{
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor = pkt.m_clearFloorId;
				}
				KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
			}
		}

		public void RPC_HS2C_REWARD_CHALLENGE_TOWER(ref PKT_HS2C_REWARD_CHALLENGE_TOWER pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerRewardFloor = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_challengeTowerFloor;
				KMonoSingletonGeneratable<KGUI>.Instance.TowerWindow.UpdateWindow();
			}
		}

		public void RPC_HS2C_GAMBLE_ITEM(ref PKT_HS2C_GAMBLE_ITEM pkt)
		{
			if (pkt.m_result == 0)
			{
				ulong itemID = pkt.m_item.m_itemBase.m_itemId;
				KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow.PlayEnchantResultFx(itemID);
			}
		}

		public void RPC_HS2C_BUY_SHOP_SLOT(ref PKT_HS2C_BUY_SHOP_SLOT pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.m_warehouseCount = pkt.m_storageSlotCount;
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.BagSlotCount = pkt.m_travelBagSlotCount;

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWarehouse();
				}
				if(null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
				}
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
			}
		}

		/// <summary>
		/// Success shows a message, consumes the store purchase and refreshes the package window.
		/// ALREADY_CONSUM only consumes, with no message. Every other result shows a failure
		/// message without consuming.
		/// </summary>
		public void RPC_HS2C_CHECK_BILL(ref PKT_HS2C_CHECK_BILL pkt)
		{
			PKT_HS2C_CHECK_BILL.Result result = (PKT_HS2C_CHECK_BILL.Result)pkt.m_result;
			switch (result)
			{
				case PKT_HS2C_CHECK_BILL.Result.SUCCESS:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, @"알  림", @"구매한 상품이 [FF9958]우편함[-]으로 지급되었습니다.", null, null, true);
					KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);

					if (null != KMonoSingletonGeneratable<KGUI>.Instance.PackageWindow)
					{
						KMonoSingletonGeneratable<KGUI>.Instance.PackageWindow.UpdateWindow();
					}
				}
				break;
				case PKT_HS2C_CHECK_BILL.Result.ALREADY_CONSUM:
				{
					KMonoSingletonGeneratable<KBillingSystem>.Instance.Consume(pkt.m_productId);
				}
				break;
				default:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, @"알  림", @"구매한 상품 지급에 실패하였습니다.", null, null, false);
				}
				break;
			}
			// Runs after every result, including failures, so the billing system always checks
			// again for outstanding purchases.
			KMonoSingletonGeneratable<KBillingSystem>.Instance.CheckPurchase();
		}

		public void RPC_HS2C_CREATE_BILL(ref PKT_HS2C_CREATE_BILL pkt)
		{
			// Starts a store purchase using the server's product ID and its transaction ID
			// converted to text; the server later confirms it through RPC_HS2C_CHECK_BILL.
			KMonoSingletonGeneratable<KBillingSystem>.Instance.Purchase(pkt.m_productId, pkt.m_transactionId.ToString());
		}


		/// <summary>
		/// On success, closes the dungeon window and moves the lobby to its portal; the warp
		/// variant below does the same.
		/// </summary>
		public void RPC_HS2C_ENTER_WORLD(ref PKT_HS2C_ENTER_WORLD pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.MovePortal();
			}
		}

		public void RPC_HS2C_WARP_ENTER_WORLD(ref PKT_HS2C_WARP_ENTER_WORLD pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KDungeonWindow));
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.MovePortal();
			}
		}

		/// <summary>
		/// The monster drop list is cleared first, so each reply replaces the previous list instead
		/// of adding to it.
		/// </summary>
		public void RPC_HS2C_DROP_ITEM_COUNT(ref PKT_HS2C_DROP_ITEM_COUNT pkt)
		{
			KMonoSingletonGeneratable<KGameManager>.Instance.ClearMonsterInfo();
			for (int idx = 0; idx < pkt.m_dropItemInfo.Count; ++idx)
			{
				KMonoSingletonGeneratable<KGameManager>.Instance.AddMonsterInfo(pkt.m_dropItemInfo[idx]);
			}
		}

		/// <summary>
		/// Per-floor exp, gold and kill tallies are reset before the server's total exp is stored,
		/// and only then does the game move to FLOOR_NEXT.
		/// </summary>
		public void RPC_HS2C_END_FLOOR(ref PKT_HS2C_END_FLOOR pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp = 0;
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getGold = 0;
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();

			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_totalExp = pkt.m_currentExp;
			KMonoSingletonGeneratable<KGameManager>.Instance.SetNextState(eGAME_STATE.FLOOR_NEXT);
		}

		public void RPC_HS2C_UPDATE_TOP_FLOOR(ref PKT_HS2C_UPDATE_TOP_FLOOR pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber = pkt.m_topFloor;
		}

		/// <summary>
		/// Same per-floor reset as RPC_HS2C_END_FLOOR, plus pickup gold and the warehouse update
		/// flag, before the scene changes to the lobby.
		/// </summary>
		public void RPC_HS2C_RETURN_LOBBY(ref PKT_HS2C_RETURN_LOBBY pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getExp = 0;
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_getGold = 0;
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_pickupGold = 0;
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.ClearMonsterKillInfo();

			KMonoSingletonGeneratable<KMy>.Instance.User.m_updateWarehouse = false;
			KMonoSingletonGeneratable<KSceneManager>.Instance.ChangeScene(eSCENE_TYPE.LOBBY);
		}

		public void RPC_HS2C_CURRENT_MONEY(ref PKT_HS2C_CURRENT_MONEY pkt)
		{
			KMonoSingletonGeneratable<KMy>.Instance.User.m_diamond = pkt.m_cash;
			KMonoSingletonGeneratable<KMy>.Instance.User.m_gold = pkt.m_gold;
		}

		/// <summary>
		/// On success the mail is removed and each received item ID is passed to
		/// KIOSystem.SaveItemID. Result 2 shows a full-inventory message instead, and other results
		/// do nothing.
		/// </summary>
		public void RPC_HS2C_RECEIVE_MAIL_ITEM(ref PKT_HS2C_RECEIVE_MAIL_ITEM pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KMailManager>.Instance.RemoveMail(pkt.m_mailID);
				for (int i = 0; i < pkt.m_items.Count; ++i)
				{
					KMonoSingletonGeneratable<KIOSystem>.Instance.SaveItemID(pkt.m_items[i].m_mailItemId);
				}

				KMonoSingletonGeneratable<KGUI>.Instance.MailWindow.UpdateMailList();
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
			}
			else if (pkt.m_result == 2)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"인벤토리가 가득차 수령할수 없습니다", null, null, true);
			}
		}

		/// <summary>
		/// The box is removed from the warehouse by its ID. The created item is built only for
		/// display in the item window and is not added to the warehouse or the inventory here.
		/// </summary>
		public void RPC_HS2C_OPEN_RANDOM_BOX(ref PKT_HS2C_OPEN_RANDOM_BOX pkt)
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_boxId);
			KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);

			KItem npItem = null;
			// Both branches build a KConsumableItem with the same fields, so every created item
			// index gives the same kind of display object.
			switch (pkt.m_createdItem.m_itemIndex)
			{
				case 900001:
				case 900002:
					{
						npItem = new KConsumableItem();
						npItem.m_class = (eITEM_CLASS)pkt.m_createdItem.m_itemClass;
						npItem.m_count = pkt.m_createdItem.m_itemCount;
						npItem.m_index = (int)pkt.m_createdItem.m_itemIndex;
						npItem.m_type = eITEM_TYPE.CONSUMABLE;
						npItem.m_identify = true;
						npItem.m_requireLevel = 1;
						break;
					}
				default:
					{
						npItem = new KConsumableItem();
						npItem.m_class = (eITEM_CLASS)pkt.m_createdItem.m_itemClass;
						npItem.m_count = pkt.m_createdItem.m_itemCount;
						npItem.m_index = (int)pkt.m_createdItem.m_itemIndex;
						npItem.m_type = eITEM_TYPE.CONSUMABLE;
						npItem.m_identify = true;
						npItem.m_requireLevel = 1;
						break;
					}
			}

			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
			KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem(npItem);
		}

		/// <summary>
		/// Handles one identify step. The identified item ID is passed to KIOSystem.SaveItemID, and
		/// the scroll stack is updated from the server's remaining count. The function then either
		/// continues a batch identify or shows the single item.
		/// </summary>
		public void RPC_HS2C_IDENTIFY_ITEM(ref PKT_HS2C_IDENTIFY_ITEM pkt)
		{
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");

			KItem fullItem = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_itemId);
			KMonoSingletonGeneratable<KIOSystem>.Instance.SaveItemID(pkt.m_itemId);

			// The scroll is found by a fixed item index. The server's count replaces the local
			// one, and a count of 0 removes the stack.
			KItem scroll = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemIndex(900005);
			if (pkt.m_scrollCount == 0)
			{
				KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(scroll);
			}
			else
			{
				scroll.m_count = pkt.m_scrollCount;
			}

			// During an identify-all batch, the item window is not opened. The character window
			// refreshes and then calls IdentifySelectedAllItem, and the early return skips the
			// single-item display.
			if (KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.IsIdentifyingAll == true)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.IdentifySelectedAllItem();
				return;
			}
			// The item window reads the selected item ID, so it must be set before CreateUIItem
			// and VisibleItem run.
			KMonoSingletonGeneratable<KMy>.Instance.m_selectItemID = pkt.m_itemId;
			KMonoSingletonGeneratable<KGUI>.Instance.CreateUIItem();
			KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.VisibleItem();
		}

		public void RPC_HS2C_LEVEL_UP(ref PKT_HS2C_LEVEL_UP pkt)
		{
			if (pkt.m_result == 0)
			{
				if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level > pkt.m_level)
				{
				}

				// The level and status are written both to the stored champion data and to the
				// live actor, and ApplyStatus recalculates the actor from them. The HP and MP bars
				// are refreshed only when a game window exists.
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level = pkt.m_level;
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_status = pkt.m_statusInfo;

				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Ablility.m_level = pkt.m_level;
				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.ApplyStatus();

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHP();
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMP();
				}
			}
		}

		/// <summary>
		/// Only a warehouse item gets the new count; a count of 0 is stored as 0 rather than
		/// removing the item.
		/// </summary>
		public void RPC_HS2C_USE_ITEM(ref PKT_HS2C_USE_ITEM pkt)
		{
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_usedObject.m_itemId);
			if (item != null)
			{
				item.m_count = pkt.m_usedObject.m_itemCount;
			}
		}

		/// <summary>
		/// Each sold ID is removed from the warehouse if it is found there, and otherwise from the
		/// current champion's inventory. The open windows are then refreshed, the inventory window
		/// is closed once the bag is empty, and the sale sound plays.
		/// </summary>
		public void RPC_HS2C_SELL_ITEM(ref PKT_HS2C_SELL_ITEM pkt)
		{
			for (int i = 0; i < pkt.m_itemIds.Count; i++)
			{
				KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_itemIds[i]);
				if (item != null)
				{
					KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
				}
				else
				{
					item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetItemByItemID(pkt.m_itemIds[i]);
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(item.m_ID);
				}
			}

			if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
				KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
			}
			if (KMonoSingletonGeneratable<KGUI>.Instance.GambleWindow != null)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
			}
			if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
				KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();
				
				if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count < 1)
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
			}
			
			KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_drop_moeny");
		}

		public void RPC_HS2C_EQUIP_ITEM(ref PKT_HS2C_EQUIP_ITEM pkt)
		{
			// The slot index sent by the server is one higher than the eITEM_SLOT value, the same
			// rule as in RPC_HS2C_GET_MY_EQUIP_ITEMS.
			eITEM_SLOT slot = (eITEM_SLOT)(pkt.m_equipItem.m_slotIndex - 1);
			KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_equipItem.m_item.m_itemBase.m_itemId);
			KItem beforeItem = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.Equip(slot, item);

			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems);

			// The mannequin is optional. When it exists it gets the same parts and is put on the
			// RTT layer; the true argument is passed through to KUtil.SetLayer.
			if (KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin)
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.Avatar.ChangeParts(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_equipItems);
				KUtil.SetLayer(KMonoSingletonGeneratable<KActorManager>.Instance.Mannequin.gameObject, LayerMask.NameToLayer("RTT"), true);
			}

			KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
			KMonoSingletonGeneratable<KMy>.Instance.User.AddWarehouse(beforeItem);

			// The champion's ability is rebuilt after the swap, so stats reflect the new
			// equipment.
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Index);

			KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
			KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(typeof(KItemWindow));
		}

		public void RPC_HS2C_UNEQUIP_ITEM(ref PKT_HS2C_UNEQUIP_ITEM pkt)
		{
		}

		/// <summary>
		/// Puts the champion into the resurrection state and turns off monster rage mode.
		/// </summary>
		public void RPC_HS2C_RESURRECTION(ref PKT_HS2C_RESURRECTION pkt)
		{
			KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.SetNextState(eUNIT_STATE.RESURRECTION);
			KMonoSingletonGeneratable<KActorManager>.Instance.SetMonsterRageMode(false);
		}

		public void RPC_HS2C_UPDATE_ACHIEVEMENT_DATA(ref PKT_HS2C_UPDATE_ACHIEVEMENT_DATA pkt)
		{
			KMonoSingletonGeneratable<KAchievementManager>.Instance.AddAchievement(pkt.m_userAchievementInfo);
		}

		public void RPC_HS2C_BEGIN_AD(ref PKT_HS2C_BEGIN_AD pkt)
		{
			if (pkt.m_result == 0)
			{
			}
		}

		public void RPC_HS2C_END_AD(ref PKT_HS2C_END_AD pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "광고보기 보상 지급이 완료되었습니다.", null, null, false);
			}
			else
			{
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "광고보기 보상 지급이 실패했습니다.", null, null, false);
			}
		}

		/// <summary>
		/// On success the moved IDs leave the champion's inventory; this handler does not add them
		/// to the warehouse. The windows then refresh, and the inventory window closes once the bag
		/// is empty.
		/// </summary>
		public void RPC_HS2C_TRAVELBAG_TO_STORAGE_ITEM(ref PKT_HS2C_TRAVELBAG_TO_STORAGE_ITEM pkt)
		{
			if (pkt.m_result == 0)
			{
				for (int i = 0; i < pkt.m_itemIds.Count; i++)
				{				
					KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(pkt.m_itemIds[i]);
				}

				KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
				KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();

				if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count < 1)
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
								
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}

				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_equip_0001");
			}
			else
			{
			}
		}

		public void RPC_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE(ref PKT_HS2C_RECEIVE_ACHIEVEMENT_RECOMPENSE pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KAchievementManager>.Instance.AddAchievement(pkt.m_userAchievementInfo);
				KMonoSingletonGeneratable<KGUI>.Instance.AchieveWindow.UpdateWindow();
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
			}
			else
			{
			}
		}

		/// <summary>
		/// Each world ranking entry is stored as a dungeon rank; the constant 1 is passed in the
		/// same argument position as in the tower list and in GetRanking.
		/// </summary>
		public void RPC_HS2C_RANKING_LIST_WORLD(ref PKT_HS2C_RANKING_LIST_WORLD pkt)
		{
			for (int idx = 0; idx < pkt.m_rankInfos.Count; ++idx)
			{
				W2RankingInfo rankingInfo = pkt.m_rankInfos[idx];

				KMonoSingletonGeneratable<KRankManager>.Instance.AddRank(eRANK_TYPE.RANK_DUNGEON, rankingInfo.m_rank, 1, rankingInfo.m_nickName, rankingInfo.m_heroLevel, rankingInfo.m_point);
			}
		}

		public void RPC_HS2C_RANKING_LIST_TOWER(ref PKT_HS2C_RANKING_LIST_TOWER pkt)
		{
			for (int idx = 0; idx < pkt.m_rankInfos.Count; ++idx)
			{
				W2RankingInfo rankingInfo = pkt.m_rankInfos[idx];

				KMonoSingletonGeneratable<KRankManager>.Instance.AddRank(eRANK_TYPE.RANK_TOWER, rankingInfo.m_rank, 1, rankingInfo.m_nickName, rankingInfo.m_heroLevel, rankingInfo.m_point);
			}
		}

		/// <summary>
		/// On success the player's own rank is stored for the type the server sent. The rank window
		/// is then created if it does not exist, or updated if it does.
		/// </summary>
		public void RPC_HS2C_GET_RANKING(ref PKT_HS2C_GET_RANKING pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KRankManager>.Instance.SetMyRank((eRANK_TYPE)pkt.m_rankType, pkt.m_playerRank.m_rank, 1, pkt.m_playerRank.m_nickName, pkt.m_playerRank.m_heroLevel, pkt.m_playerRank.m_point);
				if (KMonoSingletonGeneratable<KGUI>.Instance.RankWindow == null)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CreateUIRank();
				}
				else
				{
					KMonoSingletonGeneratable<KGUI>.Instance.RankWindow.UpdateWindow();
				}

				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_ui_window_0002");
			}
			else
			{
			}
		}

		/// <summary>
		/// Every base achievement from the data table is first added with zero counts, and then the
		/// server's entries are added. This order makes the server values arrive after the defaults
		/// for the same achievement type.
		/// </summary>
		public void RPC_HS2C_GET_ACHIEVEMENT_INFOS(ref PKT_HS2C_GET_ACHIEVEMENT_INFOS pkt)
		{
			for (int i = 0; i < KMonoSingletonGeneratable<KDataManager>.Instance.m_baseAchievement.Count; ++i)
			{
				KAchievement baseAchievement = KMonoSingletonGeneratable<KDataManager>.Instance.m_baseAchievement[i];

				KMonoSingletonGeneratable<KAchievementManager>.Instance.AddAchievement( new W2AchievementInfo()
				{
					m_achievementType	= (int)baseAchievement.m_type,
					m_currentCount		= 0,
					m_receivedCount		= 0,
				});
			}

			for (int idx = 0; idx < pkt.m_userAchievementInfo.Count; ++idx)
			{
				W2AchievementInfo achievementInfo = pkt.m_userAchievementInfo[idx];
				KMonoSingletonGeneratable<KAchievementManager>.Instance.AddAchievement(achievementInfo);
			}
		}

		public void RPC_HS2C_GET_ACHIEVEMENT_INFOS_END()
		{
		}

		public void RPC_HS2C_GET_EVENT_LIST(ref PKT_HS2C_GET_EVENT_LIST pkt)
		{
			for(int i = 0; i < pkt.m_eventInfo.Count; i++)
			{
				KMonoSingletonGeneratable<KEventManager>.Instance.AddEvent(pkt.m_eventInfo[i]);
			}
		}

		public void RPC_HS2C_GET_EVENT_ITEMS(ref PKT_HS2C_GET_EVENT_ITEMS pkt)
		{
			for (int i = 0; i < pkt.m_eventItemList.Count; i++)
			{
				KMonoSingletonGeneratable<KEventManager>.Instance.AddEventItem(pkt.m_eventItemList[i]);
			}
		}

		public void RPC_HS2C_GET_EVENT_RECOMPENSE(ref PKT_HS2C_GET_EVENT_RECOMPENSE pkt)
		{
			for (int i = 0; i < pkt.m_eventRecompenseList.Count; i++)
			{
				KMonoSingletonGeneratable<KEventManager>.Instance.AddRecompense(pkt.m_eventRecompenseList[i]);
			}
		}

		public void RPC_HS2C_GET_EVENT_END()
		{

		}

		public void RPC_HS2C_GET_REWARD_EVENT_ITEM(ref PKT_HS2C_GET_REWARD_EVENT_ITEM pkt)
		{
			PKT_HS2C_GET_REWARD_EVENT_ITEM.Result result = (PKT_HS2C_GET_REWARD_EVENT_ITEM.Result)pkt.m_result;
			switch (result)
			{
				case PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.SUCCESS:
					{
						KMonoSingletonGeneratable<KGUI>.Instance.EventWindow.UpdateWindow();
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"이벤트 보상이 [FF9958]우편함[-]으로 지급되었습니다.", null, null, true);
					}
					break;
				case PKT_HS2C_GET_REWARD_EVENT_ITEM.Result.OVER_MAX_MAIL:
					{
						//우편함 개수 초과
						KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"우편함이 가득차 지급할 수 없습니다.", null, null);
					}
					break;
			}
		}

		/// <summary>
		/// Removes each decomposed item from the warehouse or, failing that, from the champion
		/// inventory, refreshes the open windows and shows how many stones were gained.
		/// </summary>
		public void RPC_HS2C_DECOMPOSITION_ITEM(ref PKT_HS2C_DECOMPOSITION_ITEM pkt)
		{
			if (pkt.m_result == 0)
			{
				for (int i = 0; i < pkt.m_itemIds.Count; i++)
				{
					KItem item = KMonoSingletonGeneratable<KMy>.Instance.User.GetItemByItemID(pkt.m_itemIds[i]);
					if (item != null)
					{
						KMonoSingletonGeneratable<KMy>.Instance.User.RemoveWarehouse(item);
					}
					else
					{
						item = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetItemByItemID(pkt.m_itemIds[i]);
						KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.RemoveInventory(item.m_ID);
					}
				}

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow);
				}
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.ClearAllSelectedItem();
					KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow.UpdateWindow();

					if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_inventory.Count < 1)
						KMonoSingletonGeneratable<KGUI>.Instance.PopWindow(KMonoSingletonGeneratable<KGUI>.Instance.InventoryWindow);
				}

				// Reads only the first reward entry, so a success reply must carry at least one
				// item in m_getItems.
				W2SimpleItem getItem = pkt.m_getItems[0];
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBoxEx(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"강화석을 획득 했습니다.", "item_icon_runestone", getItem.m_itemCount, null, null);
			}
		}

		public void RPC_HS2C_REWARD_PACKAGE(ref PKT_HS2C_REWARD_PACKAGE pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				KMonoSingletonGeneratable<KGUI>.Instance.PackageRewardWindow.UpdateWindow();
				KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"패키지 보상이 정상적으로 지급되었습니다.", null, null);
			}
		}

		public void RPC_HS2C_GET_HERO_ENCHANT_INFOS(ref PKT_HS2C_GET_HERO_ENCHANT_INFOS pkt)
		{
			for (int idx = 0; idx < pkt.m_enchantInfos.Count; ++idx)
			{
				W2HeroEnchantInfo enchantInfo = pkt.m_enchantInfos[idx];
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetEnchantLevel( (eITEM_CATEGORY)enchantInfo.m_enchantSlot, enchantInfo.m_enchantLevel);
			}
		}

		/// <summary>
		/// On success it stores the new enchant level, refreshes the user's items and rebuilds the
		/// champion's ability before the windows read the new values.
		/// </summary>
		public void RPC_HS2C_ENCHANT_SLOT(ref PKT_HS2C_ENCHANT_SLOT pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.SetEnchantLevel((eITEM_CATEGORY)pkt.m_slotInfo.m_enchantSlot, pkt.m_slotInfo.m_enchantLevel);
				KMonoSingletonGeneratable<KMy>.Instance.User.UpdateItems();
				// The ability is rebuilt with the fixed argument 1 here, while the equip and
				// refine handlers pass the champion's own Index.
				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(1);
				KMonoSingletonGeneratable<KGUI>.Instance.MasteryWindow.UpdateWindow();
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");
			}
			else
			{
			}
		}

		public void RPC_HS2C_EQUIP_MERCENARY(ref PKT_HS2C_EQUIP_MERCENARY pkt)
		{
			if (pkt.m_result == 0)
			{
				// The cast requires the lobby scene to be current when this reply arrives.
				KLobbyScene lobbyScene = (KLobbyScene)KMonoSingletonGeneratable<KSceneManager>.Instance.GetCurrentScene();
				lobbyScene.CreatePet();
			}
		}

		/// <summary>
		/// USED_CUPON and PLYAER_USED_SAME_CUPON show the same message; any other non-success
		/// result falls to the default message.
		/// </summary>
		public void RPC_HS2C_USE_CUPON(ref PKT_HS2C_USE_CUPON pkt)
		{
			PKT_HS2C_USE_CUPON.Result result = (PKT_HS2C_USE_CUPON.Result)pkt.m_result;
			switch( result)
			{
				case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.SUCCESS:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"쿠폰 보상이 [FF9958]우편함[-]으로 지급되었습니다.", null, null, true);
				}
				break;
				case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.USED_CUPON:
				{
					//이미 사용한 쿠폰 입니다.
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"이미 사용한 쿠폰입니다.", null, null);

				}
				break;
				case HS_C_Packet.PKT_HS2C_USE_CUPON.Result.PLYAER_USED_SAME_CUPON:
				{
					//이미 사용한 쿠폰입니다.
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"이미 사용한 쿠폰입니다.", null, null);
				}
				break;
				default:
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, KStringTable.system_popup_title, @"존재하지 않는 쿠폰입니다.", null, null);
				}
				break;
			}
		}

		/// <summary>
		/// On success it confirms the reward and refreshes whichever of the quest, lobby and game
		/// windows exist, including the potion and portal counters.
		/// </summary>
		public void RPC_HS2C_REWARD_QUEST(ref PKT_HS2C_REWARD_QUEST pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage("임무 보상", "보상이 정상적으로 지급되었습니다.");
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();
				}
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				}
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateHpPotionCount();
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdateMpPotionCount();
					KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.UpdatePortalCount();
				}
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");
			}
		}

		/// <summary>
		/// Stores the new progress for the quest index and refreshes the quest window if one is
		/// open.
		/// </summary>
		public void RPC_HS2C_PROGRESS_QUEST(ref PKT_HS2C_PROGRESS_QUEST pkt)
		{
			KMonoSingletonGeneratable<KQuestManager>.Instance.SetQuest(pkt.m_questIndex, pkt.m_questprogress);
			if (null != KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();
			}
		}

		/// <summary>
		/// On success it rebuilds the champion's ability, refreshes whichever of the lobby,
		/// character and item windows exist, and plays the same sound as identify.
		/// </summary>
		public void RPC_HS2C_REFINE_ITEM(ref PKT_HS2C_REFINE_ITEM pkt)
		{
			if (pkt.m_result == 0)
			{
				KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.InitAbility(KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.Index);

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateGoods();
				}
				if (null != KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.CharacterWindow.UpdateWindow();
				}

				if (null != KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow)
				{
					KMonoSingletonGeneratable<KGUI>.Instance.ItemWindow.UpdateWindow();
				}
				KMonoSingletonGeneratable<KSoundManager>.Instance.PlaySoundFx("kfx_identify");
			}
		}

		/// <summary>
		/// The count is stored in KMailManager even when no lobby window exists, so a lobby opened
		/// later can still read it.
		/// </summary>
		public void RPC_HS2C_NOTICE_MAIL_COUNT(ref PKT_HS2C_NOTICE_MAIL_COUNT pkt)
		{
			KMonoSingletonGeneratable<KMailManager>.Instance.NoticeMailCount = pkt.m_mailCount;
			if(null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateMailCount(pkt.m_mailCount);
			}
		}

		public void RPC_HS2C_ACTIVE_PACKAGE(ref PKT_HS2C_ACTIVE_PACKAGE pkt)
		{
			// The package ID is mapped to its package index. When that index is the mercenary
			// package type, the client requests the pet equip.
			int openedPackage = KMonoSingletonGeneratable<KPackageManager>.Instance.GetPackageIndexByID(pkt.m_packageID);
			if (openedPackage == (int)KGrowPackageUI.GrowPackageType.mertenary)
			{
				KMonoSingletonGeneratable<KNetwork>.Instance.REQ_EQUIP_PET();
			}

			if (null != KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow)
			{
				KMonoSingletonGeneratable<KGUI>.Instance.LobbyWindow.UpdateWindow();
			}
		}

		/// <summary>
		/// Resets the per-connection state before the base class connects: the sequence counter,
		/// both cipher objects and the ready flag. A reconnect therefore starts again in plaintext
		/// and waits for a new RPC_HS2C_CIPHER_KEY.
		/// </summary>
		public override bool Initialize(string address, ushort port)
		{
			m_sequenceNumber = 0;

			m_encryptModule = null;
			m_decryptModule = null;

			m_isInitComplete = false;

			return base.Initialize(address, port);
		}

		/// <summary>
		/// Writes the next sequence number at the start of each packet body. For example, right
		/// after Initialize the first packet carries 1 and the second carries 2.
		/// </summary>
		protected override void InitializePacket(ref PacketWriter ar)
		{
			// Interlocked makes the read and the increment a single atomic step, so two packets
			// built at the same time cannot get the same number.
			var newSequence = System.Threading.Interlocked.Increment(ref m_sequenceNumber);

			ar.Write((UInt32)newSequence);
		}
		
		protected override void FinalizePacket(ref PacketWriter ar)
		{
		}

		/// <summary>
		/// Encrypts everything after the fixed header, working in place in the writer's buffer. The
		/// start is the buffer offset plus the header size, and the length is the message length
		/// minus the header size. For example, with a 6-byte header and a 30-byte message, 24 bytes
		/// are encrypted.
		/// </summary>
		protected override void EncryptPacket(ref PacketWriter ar)
		{
			if (null == m_encryptModule)
				return;

			int offset = NetHeader.GetSizeOf();
			m_encryptModule.Encrypt(ref ar.GetBuffer.m_buffer, ref ar.GetBuffer.m_buffer, ar.GetBuffer.Offset + offset, ar.GetBuffer.m_length - offset);
		}

		/// <summary>
		/// Decrypts the received bytes after the header in place. The buffer is treated as starting
		/// at index 0, so the range is from the header size up to size.
		/// </summary>
		protected override void DecryptPacket(byte[] buffer, int size)
		{
			if (null == m_decryptModule)
				return;

			int offset = NetHeader.GetSizeOf();
			m_decryptModule.Decrypt(ref buffer, ref buffer, offset, size - offset);
		}

		/// <summary>
		/// Parses the body header, which is a ushort group followed by a ushort protocol ID. It
		/// then sends transaction replies (group 1) to their pending task and everything else to
		/// the receiver. It returns false only for a protocol ID outside the accepted range.
		/// </summary>
		protected override bool OnRecvMessage(byte[] buffer, int size)
		{
			// The reader starts right after the network header, the same point where the decrypted
			// region begins.
			PacketReader packetReader = new PacketReader(ref buffer, NetHeader.GetSizeOf(), size);

			ushort packetGroup = 0;
			packetReader.Read(out packetGroup);

			ushort protocolID = 0;
			packetReader.Read(out protocolID);
			// A ushort cannot be negative, so the check accepts exactly the IDs from 1 to 7002.
			if (protocolID <= 0 || protocolID >= 7003)
				return false;

			if (packetGroup == 1)
			{
				int transactionID = 0;
				// Group 1 packets carry an int transaction ID after the protocol ID, and that ID
				// picks the task from TransactionTaskManager. A packet whose task is not found is
				// dropped, but the method still returns true.
				packetReader.Read(out transactionID);

				TransactionTask transactionTask = Singleton<TransactionTaskManager>.Instance.GetTask(transactionID);
				if (transactionTask != null)
				{
					ETransactionResult result = transactionTask.Execute(protocolID, ref packetReader);
					// A task whose Execute returns anything other than ER_Done stays open, so a
					// multi-packet reply can keep feeding the same task. Success runs before
					// Close.
					if (result == ETransactionResult.ER_Done)
					{
						transactionTask.Success();
						transactionTask.Close();
					}
				}
			}
			else
			{
				// The receiver was built with this object, so non-transaction packets reach the
				// RPC_ handlers above, together with the reader positioned after the protocol ID.
				m_receiver.Invoke(protocolID, packetReader);
			}

			return true;
		}
	}
}
