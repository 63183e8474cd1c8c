/*
 * Defines the message bodies for shop, purchase, ad, gamble, world, tower and floor exchanges.
 * Each is a class with public fields, a constructor that copies given values, a constructor that
 * fills the fields from a PacketReader, and a Serialize method that writes them to a PacketWriter.
 * Each reader constructor consumes fields in exactly the order its Serialize writes them, so the
 * two must always change together. Lists go out as a ushort count followed by each element's own
 * serialized form. Result codes travel as a raw byte whose values follow the nested Result enum of
 * the same class.
 */
using System.Collections.Generic;
using PelveVio;
namespace HS_C_Packet
{
	/// <summary>
	/// Carries one item together with a chat message. The item is written first and read back
	/// first, so swapping the two calls on only one side would misread both.
	/// </summary>
	public class PKT_HS2C_CHAT_MSG_ITEM
	{
		public PKT_HS2C_CHAT_MSG_ITEM()
		{
		}

		/// <summary>
		/// Copies both arguments into the fields. The ref parameters are only read and nothing is
		/// written back to the caller.
		/// </summary>
		public PKT_HS2C_CHAT_MSG_ITEM(ref TypeDefine.W2Item item, ref TypeDefine.ChatMsgInfo chatMsg)
		{
			m_item = item;
			m_chatMsg = chatMsg;
		}

		/// <summary>
		/// The field initializers have already created m_item and m_chatMsg, so UnSerialize fills
		/// existing objects in the same order Serialize wrote them.
		/// </summary>
		public PKT_HS2C_CHAT_MSG_ITEM(ref PacketReader reader) : this()
		{
			m_item.UnSerialize(ref reader);
			m_chatMsg.UnSerialize(ref reader);
		}

		public void Serialize(ref PacketWriter ar)
		{
			m_item.Serialize(ref ar);
			m_chatMsg.Serialize(ref ar);
		}

		public TypeDefine.W2Item m_item = new TypeDefine.W2Item();
		public TypeDefine.ChatMsgInfo m_chatMsg = new TypeDefine.ChatMsgInfo();
	}

	/// <summary>
	/// The body is a single uint task id, read and written with no check on its value.
	/// </summary>
	public class PKT_C2HS_ENTER_SHOP
	{
		public PKT_C2HS_ENTER_SHOP()
		{
		}

		public PKT_C2HS_ENTER_SHOP(ref uint taskId)
		{
			m_taskId = taskId;
		}

		public PKT_C2HS_ENTER_SHOP(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
		}

		public uint m_taskId;
	}

	/// <summary>
	/// Sends a list of selling items as a ushort count followed by each entry's own serialized
	/// form.
	/// </summary>
	public class PKT_HS2C_SELLING_ITEM_LIST
	{
		public PKT_HS2C_SELLING_ITEM_LIST()
		{
		}

		/// <summary>
		/// Keeps a reference to the caller's list rather than a copy, so entries the caller adds or
		/// removes afterwards are included when Serialize runs.
		/// </summary>
		public PKT_HS2C_SELLING_ITEM_LIST(ref List<TypeDefine.W2SellingItem> sellingItems)
		{
			m_sellingItems = sellingItems;
		}

		public PKT_HS2C_SELLING_ITEM_LIST(ref PacketReader reader) : this()
		{
			// Starts from an empty list so the resulting count equals the number of entries read,
			// whatever the field initializer produced.
			m_sellingItems = new List<TypeDefine.W2SellingItem>();
			ushort value = 0;
			reader.Read(out value);
			// The ushort counter cannot overflow, because the loop stops once it equals the count
			// and the count never exceeds 65,535. A count of 0 reads no entries and leaves the
			// list empty.
			for (ushort num = 0; num < value; num += 1)
			{
				var w2SellingItem = new TypeDefine.W2SellingItem();
				w2SellingItem.UnSerialize(ref reader);
				m_sellingItems.Add(w2SellingItem);
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			// The list must hold at most 65,535 entries. The cast keeps only the low 16 bits, so
			// 65,537 entries would be announced as 1 and only the first would be written, leaving
			// the reader out of step with the rest of the data.
			var num = (ushort)m_sellingItems.Count;
			ar.Write(num);
			// Entries are written in list order, and the reader's Add calls rebuild them in that
			// same order.
			for (ushort num2 = 0; num2 < num; num2 += 1)
			{
				var w2SellingItem = m_sellingItems[(int)num2];
				w2SellingItem.Serialize(ref ar);
			}
		}

		public List<TypeDefine.W2SellingItem> m_sellingItems = new List<TypeDefine.W2SellingItem>();
	}

	public class PKT_HS2C_ENTER_SHOP
	{
		/// <summary>
		/// Values start at 0, so SUCCESS is 0 and UNKNOWN_ERROR is 1. m_result holds them as a
		/// plain byte, so callers cast between byte and Result on both ends.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_ENTER_SHOP()
		{
		}

		/// <summary>
		/// Takes the result as a byte, so an enum value must be cast first:
		/// (byte)Result.UNKNOWN_ERROR gives 1.
		/// </summary>
		public PKT_HS2C_ENTER_SHOP(ref byte result)
		{
			m_result = result;
		}

		public PKT_HS2C_ENTER_SHOP(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
		}

		public byte m_result;
	}

	/// <summary>
	/// Has the same single-uint layout as PKT_C2HS_ENTER_SHOP. Only the class chosen by the
	/// receiver tells the two apart.
	/// </summary>
	public class PKT_C2HS_ENTER_PACKAGE_SHOP
	{
		public PKT_C2HS_ENTER_PACKAGE_SHOP()
		{
		}

		public PKT_C2HS_ENTER_PACKAGE_SHOP(ref uint taskId)
		{
			m_taskId = taskId;
		}

		public PKT_C2HS_ENTER_PACKAGE_SHOP(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
		}

		public uint m_taskId;
	}

	/// <summary>
	/// Uses the same count-prefixed layout as the selling item list, with package entries in place
	/// of items. The same 65,535-entry limit applies to Serialize.
	/// </summary>
	public class PKT_HS2C_SELLING_PACKAGE_LIST
	{
		public PKT_HS2C_SELLING_PACKAGE_LIST()
		{
		}

		/// <summary>
		/// Stores the caller's list reference, so later changes to that list are what gets
		/// serialized.
		/// </summary>
		public PKT_HS2C_SELLING_PACKAGE_LIST(ref List<TypeDefine.W2SellingPackageData> sellingPackageList)
		{
			m_sellingPackageList = sellingPackageList;
		}

		public PKT_HS2C_SELLING_PACKAGE_LIST(ref PacketReader reader) : this()
		{
			m_sellingPackageList = new List<TypeDefine.W2SellingPackageData>();
			ushort value = 0;
			reader.Read(out value);
			for (ushort num = 0; num < value; num += 1)
			{
				var w2SellingPackageData = new TypeDefine.W2SellingPackageData();
				w2SellingPackageData.UnSerialize(ref reader);
				m_sellingPackageList.Add(w2SellingPackageData);
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			// A count above 65,535 wraps here; for example, 70,000 entries would be written as a
			// count of 4,464.
			var num = (ushort)m_sellingPackageList.Count;
			ar.Write(num);
			for (ushort num2 = 0; num2 < num; num2 += 1)
			{
				var w2SellingPackageData = m_sellingPackageList[(int)num2];
				w2SellingPackageData.Serialize(ref ar);
			}
		}

		public List<TypeDefine.W2SellingPackageData> m_sellingPackageList = new List<TypeDefine.W2SellingPackageData>();
	}

	/// <summary>
	/// Uses the count-prefixed list layout again, this time for mercenary entries.
	/// </summary>
	public class PKT_HS2C_SELLING_MERCENARY_LIST
	{
		public PKT_HS2C_SELLING_MERCENARY_LIST()
		{
		}

		public PKT_HS2C_SELLING_MERCENARY_LIST(ref List<TypeDefine.W2SellingMercenary> sellingMercenaryList)
		{
			m_sellingMercenaryList = sellingMercenaryList;
		}

		public PKT_HS2C_SELLING_MERCENARY_LIST(ref PacketReader reader) : this()
		{
			// Replaces the initialized list with an empty one so that only entries read from this
			// body end up in it.
			m_sellingMercenaryList = new List<TypeDefine.W2SellingMercenary>();
			ushort value = 0;
			reader.Read(out value);
			for (ushort num = 0; num < value; num += 1)
			{
				var w2SellingMercenary = new TypeDefine.W2SellingMercenary();
				w2SellingMercenary.UnSerialize(ref reader);
				m_sellingMercenaryList.Add(w2SellingMercenary);
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			// The count is cast to ushort before writing, and the loop then writes exactly that
			// many entries from the front of the list.
			var num = (ushort)m_sellingMercenaryList.Count;
			ar.Write(num);
			for (ushort num2 = 0; num2 < num; num2 += 1)
			{
				var w2SellingMercenary = m_sellingMercenaryList[(int)num2];
				w2SellingMercenary.Serialize(ref ar);
			}
		}

		public List<TypeDefine.W2SellingMercenary> m_sellingMercenaryList = new List<TypeDefine.W2SellingMercenary>();
	}

	public class PKT_HS2C_ENTER_PACKAGE_SHOP
	{
		/// <summary>
		/// SUCCESS is 0 and UNKNOWN_ERROR is 1, the same numbering as the other two-value Result
		/// enums in this namespace.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_ENTER_PACKAGE_SHOP()
		{
		}

		public PKT_HS2C_ENTER_PACKAGE_SHOP(ref byte result)
		{
			m_result = result;
		}

		public PKT_HS2C_ENTER_PACKAGE_SHOP(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
		}

		public byte m_result;
	}

	/// <summary>
	/// The body is one byte, carried exactly as given with no check on its value.
	/// </summary>
	public class PKT_C2HS_BEGIN_AD
	{
		public PKT_C2HS_BEGIN_AD()
		{
		}

		public PKT_C2HS_BEGIN_AD(ref byte temp)
		{
			m_temp = temp;
		}

		public PKT_C2HS_BEGIN_AD(ref PacketReader reader) : this()
		{
			reader.Read(out m_temp);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_temp);
		}

		public byte m_temp;
	}

	public class PKT_HS2C_BEGIN_AD
	{
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_BEGIN_AD()
		{
		}

		public PKT_HS2C_BEGIN_AD(ref byte result)
		{
			m_result = result;
		}

		public PKT_HS2C_BEGIN_AD(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
		}

		public byte m_result;
	}

	public class PKT_C2HS_END_AD
	{
		public PKT_C2HS_END_AD()
		{
		}

		/// <summary>
		/// The order is task id, then shop index. The reader constructor and Serialize both follow
		/// that order.
		/// </summary>
		public PKT_C2HS_END_AD(ref uint taskId, ref int shopIdx)
		{
			m_taskId = taskId;
			m_shopIdx = shopIdx;
		}

		public PKT_C2HS_END_AD(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopIdx);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopIdx);
		}

		public uint m_taskId;
		public int m_shopIdx;
	}

	public class PKT_HS2C_END_AD
	{
		/// <summary>
		/// SUCCESS is 0 and UNKNOWN_ERROR is 1, and m_result carries them as a byte.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_END_AD()
		{
		}

		public PKT_HS2C_END_AD(ref byte result)
		{
			m_result = result;
		}

		public PKT_HS2C_END_AD(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
		}

		public byte m_result;
	}

	public class PKT_C2HS_GAMBLE_ITEM
	{
		public PKT_C2HS_GAMBLE_ITEM()
		{
		}

		/// <summary>
		/// Stores the task id and gamble index. m_gambleIndex is a signed int, so negative values
		/// are carried unchanged.
		/// </summary>
		public PKT_C2HS_GAMBLE_ITEM(ref uint taskId, ref int gambleIndex)
		{
			m_taskId = taskId;
			m_gambleIndex = gambleIndex;
		}

		public PKT_C2HS_GAMBLE_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_gambleIndex);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_gambleIndex);
		}

		public uint m_taskId;
		public int m_gambleIndex;
	}

	public class PKT_HS2C_GAMBLE_ITEM
	{
		/// <summary>
		/// NOT_MONEY is 2.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			NOT_MONEY
		}

		public PKT_HS2C_GAMBLE_ITEM()
		{
		}

		public PKT_HS2C_GAMBLE_ITEM(ref byte result, ref TypeDefine.W2Item item)
		{
			m_result = result;
			m_item = item;
		}

		/// <summary>
		/// The item is always read after the result byte, including when the result is not SUCCESS,
		/// because Serialize always writes it.
		/// </summary>
		public PKT_HS2C_GAMBLE_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			m_item.UnSerialize(ref reader);
		}

		/// <summary>
		/// m_item is written regardless of m_result, so a failure reply still carries a full item
		/// body for the reader to consume.
		/// </summary>
		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			m_item.Serialize(ref ar);
		}

		public byte m_result;
		public TypeDefine.W2Item m_item = new TypeDefine.W2Item();
	}

	public class PKT_C2HS_BUY_SHOP_ITEM
	{
		public PKT_C2HS_BUY_SHOP_ITEM()
		{
		}

		/// <summary>
		/// Uses the same task id and shop index layout as PKT_C2HS_END_AD.
		/// </summary>
		public PKT_C2HS_BUY_SHOP_ITEM(ref uint taskId, ref int shopIdx)
		{
			m_taskId = taskId;
			m_shopIdx = shopIdx;
		}

		public PKT_C2HS_BUY_SHOP_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopIdx);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopIdx);
		}

		public uint m_taskId;
		public int m_shopIdx;
	}

	public class PKT_HS2C_BUY_SHOP_ITEM
	{
		/// <summary>
		/// Values run from SUCCESS = 0 to REQUEST_CHECK_VILL = 4.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			NOT_MONEY,
			OVER_MAX_MAIL,
			REQUEST_CHECK_VILL
		}

		public PKT_HS2C_BUY_SHOP_ITEM()
		{
		}

		public PKT_HS2C_BUY_SHOP_ITEM(ref byte result)
		{
			m_result = result;
		}

		public PKT_HS2C_BUY_SHOP_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
		}

		public byte m_result;
	}

	public class PKT_C2HS_BUY_SHOP_PACKAGE_ITEM
	{
		public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM()
		{
		}

		public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM(ref uint taskId, ref int shopPackageIdx)
		{
			m_taskId = taskId;
			m_shopPackageIdx = shopPackageIdx;
		}

		public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopPackageIdx);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopPackageIdx);
		}

		public uint m_taskId;
		public int m_shopPackageIdx;
	}

	public class PKT_HS2C_BUY_SHOP_PACKAGE_ITEM
	{
		/// <summary>
		/// HAVE_SAME_ITEM takes value 4 here, which moves REQUEST_CHECK_VILL to 5. The same name
		/// therefore means a different byte than in PKT_HS2C_BUY_SHOP_ITEM.Result, so a byte must
		/// be decoded with the enum of its own class.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			NOT_MONEY,
			OVER_MAX_MAIL,
			HAVE_SAME_ITEM,
			REQUEST_CHECK_VILL
		}

		public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM()
		{
		}

		public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref byte result, ref ulong packageId)
		{
			m_result = result;
			m_packageId = packageId;
		}

		/// <summary>
		/// m_packageId is read after the result byte whatever the result, matching Serialize, which
		/// always writes it.
		/// </summary>
		public PKT_HS2C_BUY_SHOP_PACKAGE_ITEM(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_packageId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_packageId);
		}

		public byte m_result;
		public ulong m_packageId;
	}

	public class PKT_C2HS_BUY_SHOP_SLOT
	{
		public PKT_C2HS_BUY_SHOP_SLOT()
		{
		}

		public PKT_C2HS_BUY_SHOP_SLOT(ref uint taskId, ref int shopIdx)
		{
			m_taskId = taskId;
			m_shopIdx = shopIdx;
		}

		public PKT_C2HS_BUY_SHOP_SLOT(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopIdx);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopIdx);
		}

		public uint m_taskId;
		public int m_shopIdx;
	}

	public class PKT_HS2C_BUY_SHOP_SLOT
	{
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_BUY_SHOP_SLOT()
		{
		}

		/// <summary>
		/// Both slot counts follow the result byte in the order storage, then travel bag. They are
		/// sent as given, with no check that they are non-negative.
		/// </summary>
		public PKT_HS2C_BUY_SHOP_SLOT(ref byte result, ref int storageSlotCount, ref int travelBagSlotCount)
		{
			m_result = result;
			m_storageSlotCount = storageSlotCount;
			m_travelBagSlotCount = travelBagSlotCount;
		}

		public PKT_HS2C_BUY_SHOP_SLOT(ref PacketReader reader) : this()
		{
			// The read order must match Serialize: result, storage count, travel bag count.
			reader.Read(out m_result);
			reader.Read(out m_storageSlotCount);
			reader.Read(out m_travelBagSlotCount);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_storageSlotCount);
			ar.Write(m_travelBagSlotCount);
		}

		public byte m_result;
		public int m_storageSlotCount;
		public int m_travelBagSlotCount;
	}

	public class PKT_HS2C_CREATE_BILL
	{
		public PKT_HS2C_CREATE_BILL()
		{
		}

		/// <summary>
		/// Stores the transaction id and product id. With the parameterless constructor m_productId
		/// stays null until it is assigned.
		/// </summary>
		public PKT_HS2C_CREATE_BILL(ref ulong transactionId, ref string productId)
		{
			m_transactionId = transactionId;
			m_productId = productId;
		}

		public PKT_HS2C_CREATE_BILL(ref PacketReader reader) : this()
		{
			// The ulong transaction id comes before the string, the same order Serialize uses.
			reader.Read(out m_transactionId);
			reader.Read(out m_productId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_transactionId);
			ar.Write(m_productId);
		}

		public ulong m_transactionId;
		public string m_productId;
	}

	public class PKT_C2HS_CHECK_BILL
	{
		public PKT_C2HS_CHECK_BILL()
		{
		}

		/// <summary>
		/// Copies the four values. The two strings are written back to back, so purchase data must
		/// stay before signature on both sides.
		/// </summary>
		public PKT_C2HS_CHECK_BILL(ref uint taskId, ref int shopIdx, ref string purchaseData, ref string signature)
		{
			m_taskId = taskId;
			m_shopIdx = shopIdx;
			m_purchaseData = purchaseData;
			m_signature = signature;
		}

		/// <summary>
		/// Reads task id, shop index, purchase data and signature in the order Serialize writes
		/// them.
		/// </summary>
		public PKT_C2HS_CHECK_BILL(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopIdx);
			reader.Read(out m_purchaseData);
			reader.Read(out m_signature);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopIdx);
			ar.Write(m_purchaseData);
			ar.Write(m_signature);
		}

		public uint m_taskId;
		public int m_shopIdx;
		public string m_purchaseData;
		public string m_signature;
	}

	/// <summary>
	/// Starts with the same task id and shop index as PKT_C2HS_CHECK_BILL, but follows them with a
	/// ulong and two strings instead of two strings. The two bodies cannot be read with each
	/// other's constructor.
	/// </summary>
	public class PKT_C2HS_CHECK_BILL_DEV
	{
		public PKT_C2HS_CHECK_BILL_DEV()
		{
		}

		public PKT_C2HS_CHECK_BILL_DEV(ref uint taskId, ref int shopIdx, ref ulong transactionId, ref string productId, ref string orderId)
		{
			m_taskId = taskId;
			m_shopIdx = shopIdx;
			m_transactionId = transactionId;
			m_productId = productId;
			m_orderId = orderId;
		}

		/// <summary>
		/// Field order is task id, shop index, transaction id, product id, order id; each read must
		/// match the corresponding write.
		/// </summary>
		public PKT_C2HS_CHECK_BILL_DEV(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_shopIdx);
			reader.Read(out m_transactionId);
			reader.Read(out m_productId);
			reader.Read(out m_orderId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_shopIdx);
			ar.Write(m_transactionId);
			ar.Write(m_productId);
			ar.Write(m_orderId);
		}

		public uint m_taskId;
		public int m_shopIdx;
		public ulong m_transactionId;
		public string m_productId;
		public string m_orderId;
	}

	public class PKT_HS2C_CHECK_BILL
	{
		/// <summary>
		/// ALREADY_CONSUM is 2.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			ALREADY_CONSUM
		}

		public PKT_HS2C_CHECK_BILL()
		{
		}

		public PKT_HS2C_CHECK_BILL(ref byte result, ref string productId)
		{
			m_result = result;
			m_productId = productId;
		}

		/// <summary>
		/// The product id string is read after the result byte whatever the result.
		/// </summary>
		public PKT_HS2C_CHECK_BILL(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_productId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_productId);
		}

		public byte m_result;
		public string m_productId;
	}

	public class PKT_C2HS_ENTER_WORLD
	{
		public PKT_C2HS_ENTER_WORLD()
		{
		}

		/// <summary>
		/// Stores the task id and the ushort floor id that Serialize writes in that order.
		/// </summary>
		public PKT_C2HS_ENTER_WORLD(ref uint taskId, ref ushort floorId)
		{
			m_taskId = taskId;
			m_floorId = floorId;
		}

		public PKT_C2HS_ENTER_WORLD(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
		}

		public uint m_taskId;
		public ushort m_floorId;
	}

	public class PKT_HS2C_ENTER_WORLD
	{
		/// <summary>
		/// EXISTS_TEMP_INVENTORY is 2 and NEED_WARP_STONE is 3.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			EXISTS_TEMP_INVENTORY,
			NEED_WARP_STONE
		}

		public PKT_HS2C_ENTER_WORLD()
		{
		}

		/// <summary>
		/// The reply carries a floor id alongside the result, written after it.
		/// </summary>
		public PKT_HS2C_ENTER_WORLD(ref byte result, ref ushort floorId)
		{
			m_result = result;
			m_floorId = floorId;
		}

		public PKT_HS2C_ENTER_WORLD(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_floorId);
		}

		public byte m_result;
		public ushort m_floorId;
	}

	public class PKT_C2HS_WARP_ENTER_WORLD
	{
		public PKT_C2HS_WARP_ENTER_WORLD()
		{
		}

		/// <summary>
		/// Has the same task id and floor id layout as PKT_C2HS_ENTER_WORLD.
		/// </summary>
		public PKT_C2HS_WARP_ENTER_WORLD(ref uint taskId, ref ushort floorId)
		{
			m_taskId = taskId;
			m_floorId = floorId;
		}

		public PKT_C2HS_WARP_ENTER_WORLD(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
		}

		public uint m_taskId;
		public ushort m_floorId;
	}

	public class PKT_HS2C_WARP_ENTER_WORLD
	{
		/// <summary>
		/// A const is static, so it is not part of an instance and Serialize does not write it. It
		/// is accessed through the class name.
		/// </summary>
		public const ushort protocol = 3003;

		/// <summary>
		/// NEED_WARP_STONE is 2 here but 3 in PKT_HS2C_ENTER_WORLD.Result, so the two enums must
		/// not be mixed.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			NEED_WARP_STONE
		}

		public PKT_HS2C_WARP_ENTER_WORLD()
		{
		}

		public PKT_HS2C_WARP_ENTER_WORLD(ref byte result, ref ushort floorId)
		{
			m_result = result;
			m_floorId = floorId;
		}

		public PKT_HS2C_WARP_ENTER_WORLD(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_floorId);
		}

		public byte m_result;
		public ushort m_floorId;
	}

	public class PKT_C2HS_ENTER_TOWER
	{
		public PKT_C2HS_ENTER_TOWER()
		{
		}

		/// <summary>
		/// Stores the task id and floor id, written in that order.
		/// </summary>
		public PKT_C2HS_ENTER_TOWER(ref uint taskId, ref ushort floorId)
		{
			m_taskId = taskId;
			m_floorId = floorId;
		}

		public PKT_C2HS_ENTER_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
		}

		public uint m_taskId;
		public ushort m_floorId;
	}

	public class PKT_HS2C_ENTER_TOWER
	{
		/// <summary>
		/// EXISTS_TEMP_INVENTORY is 2, the same value it has in PKT_HS2C_ENTER_WORLD.Result.
		/// </summary>
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR,
			EXISTS_TEMP_INVENTORY
		}

		public PKT_HS2C_ENTER_TOWER()
		{
		}

		public PKT_HS2C_ENTER_TOWER(ref byte result, ref ushort floorId)
		{
			m_result = result;
			m_floorId = floorId;
		}

		public PKT_HS2C_ENTER_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_floorId);
		}

		public byte m_result;
		public ushort m_floorId;
	}

	public class PKT_C2HS_LEAVE_TOWER
	{
		public PKT_C2HS_LEAVE_TOWER()
		{
		}

		/// <summary>
		/// Stores the task id, the floor id and the clear flag, which Serialize writes in that
		/// order.
		/// </summary>
		public PKT_C2HS_LEAVE_TOWER(ref uint taskId, ref ushort floorId, ref bool isClear)
		{
			m_taskId = taskId;
			m_floorId = floorId;
			m_isClear = isClear;
		}

		/// <summary>
		/// The bool is read last, so any field added before it would shift where it is read.
		/// </summary>
		public PKT_C2HS_LEAVE_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
			reader.Read(out m_isClear);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
			ar.Write(m_isClear);
		}

		public uint m_taskId;
		public ushort m_floorId;
		public bool m_isClear;
	}

	public class PKT_HS2C_LEAVE_TOWER
	{
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_LEAVE_TOWER()
		{
		}

		/// <summary>
		/// The reply returns a clear floor id, which need not equal the floor id the request sent.
		/// </summary>
		public PKT_HS2C_LEAVE_TOWER(ref byte result, ref ushort clearFloorId)
		{
			m_result = result;
			m_clearFloorId = clearFloorId;
		}

		public PKT_HS2C_LEAVE_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_clearFloorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_clearFloorId);
		}

		public byte m_result;
		public ushort m_clearFloorId;
	}

	public class PKT_C2HS_REWARD_CHALLENGE_TOWER
	{
		public PKT_C2HS_REWARD_CHALLENGE_TOWER()
		{
		}

		/// <summary>
		/// Stores the task id and floor id with the same layout as the other tower requests.
		/// </summary>
		public PKT_C2HS_REWARD_CHALLENGE_TOWER(ref uint taskId, ref ushort floorId)
		{
			m_taskId = taskId;
			m_floorId = floorId;
		}

		public PKT_C2HS_REWARD_CHALLENGE_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
		}

		public uint m_taskId;
		public ushort m_floorId;
	}

	public class PKT_HS2C_REWARD_CHALLENGE_TOWER
	{
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_REWARD_CHALLENGE_TOWER()
		{
		}

		/// <summary>
		/// Stores the result, reward item and count. The wire order is result, item, count, which
		/// differs from the order the fields are declared below.
		/// </summary>
		public PKT_HS2C_REWARD_CHALLENGE_TOWER(ref byte result, ref TypeDefine.W2SimpleItem rewardItem, ref int itemCount)
		{
			m_result = result;
			m_rewardItem = rewardItem;
			m_itemCount = itemCount;
		}

		/// <summary>
		/// The read order follows Serialize, not the field declaration order. Moving m_itemCount's
		/// read before the item would misread both.
		/// </summary>
		public PKT_HS2C_REWARD_CHALLENGE_TOWER(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			m_rewardItem.UnSerialize(ref reader);
			reader.Read(out m_itemCount);
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			m_rewardItem.Serialize(ref ar);
			ar.Write(m_itemCount);
		}

		public byte m_result;
		public int m_itemCount;
		public TypeDefine.W2SimpleItem m_rewardItem = new TypeDefine.W2SimpleItem();
	}
	
	/// <summary>
	/// Sends a count-prefixed list of W2MonsterInfo entries, built the same way as the selling
	/// lists.
	/// </summary>
	public class PKT_HS2C_DROP_ITEM_COUNT
	{
		public PKT_HS2C_DROP_ITEM_COUNT()
		{
		}

		/// <summary>
		/// Keeps the caller's list reference, so the caller must not change the list while
		/// Serialize is running.
		/// </summary>
		public PKT_HS2C_DROP_ITEM_COUNT(ref List<TypeDefine.W2MonsterInfo> dropItemInfo)
		{
			m_dropItemInfo = dropItemInfo;
		}

		public PKT_HS2C_DROP_ITEM_COUNT(ref PacketReader reader) : this()
		{
			m_dropItemInfo = new List<TypeDefine.W2MonsterInfo>();
			ushort value = 0;
			reader.Read(out value);
			for (ushort num = 0; num < value; num += 1)
			{
				var w2MonsterInfo = new TypeDefine.W2MonsterInfo();
				w2MonsterInfo.UnSerialize(ref reader);
				m_dropItemInfo.Add(w2MonsterInfo);
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			// Lists longer than 65,535 entries wrap in this cast, just as in the other list
			// packets.
			var num = (ushort)m_dropItemInfo.Count;
			ar.Write(num);
			for (ushort num2 = 0; num2 < num; num2 += 1)
			{
				var w2MonsterInfo = m_dropItemInfo[(int)num2];
				w2MonsterInfo.Serialize(ref ar);
			}
		}

		public List<TypeDefine.W2MonsterInfo> m_dropItemInfo = new List<TypeDefine.W2MonsterInfo>();
	}

	public class PKT_C2HS_END_FLOOR
	{
		public PKT_C2HS_END_FLOOR()
		{
		}

		/// <summary>
		/// Stores all values. The kill info object and drop list are stored as the caller's
		/// references, so later changes to them are what gets serialized.
		/// </summary>
		public PKT_C2HS_END_FLOOR(ref uint taskId, ref ushort floorId, ref int getCurrentFloorExp, ref int getGold, ref TypeDefine.MonsterKillInfo monsterKillInfo, ref List<TypeDefine.W2SimpleItem> dropItems)
		{
			m_taskId = taskId;
			m_floorId = floorId;
			m_getCurrentFloorExp = getCurrentFloorExp;
			m_getGold = getGold;
			m_monsterKillInfo = monsterKillInfo;
			m_dropItems = dropItems;
		}

		/// <summary>
		/// The fixed fields come first, then the kill info, then the count-prefixed drop list.
		/// </summary>
		public PKT_C2HS_END_FLOOR(ref PacketReader reader) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_floorId);
			reader.Read(out m_getCurrentFloorExp);
			reader.Read(out m_getGold);
			// The kill info is filled in place between the gold value and the list count. Its
			// UnSerialize must consume exactly what its Serialize writes, or the count read next
			// is taken from the wrong bytes.
			m_monsterKillInfo.UnSerialize(ref reader);
			m_dropItems = new List<TypeDefine.W2SimpleItem>();
			ushort value = 0;
			reader.Read(out value);
			for (ushort num = 0; num < value; num += 1)
			{
				var w2SimpleItem = new TypeDefine.W2SimpleItem();
				w2SimpleItem.UnSerialize(ref reader);
				m_dropItems.Add(w2SimpleItem);
			}
		}

		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_floorId);
			ar.Write(m_getCurrentFloorExp);
			ar.Write(m_getGold);
			m_monsterKillInfo.Serialize(ref ar);
			// The drop count is cast to ushort after the kill info is written; 65,536 items would
			// be announced as 0 and none would be written.
			var num = (ushort)m_dropItems.Count;
			ar.Write(num);
			for (ushort num2 = 0; num2 < num; num2 += 1)
			{
				var w2SimpleItem = m_dropItems[(int)num2];
				w2SimpleItem.Serialize(ref ar);
			}
		}

		public uint m_taskId;
		public ushort m_floorId;
		public int m_getCurrentFloorExp;
		public int m_getGold;
		public TypeDefine.MonsterKillInfo m_monsterKillInfo = new TypeDefine.MonsterKillInfo();
		public List<TypeDefine.W2SimpleItem> m_dropItems = new List<TypeDefine.W2SimpleItem>();
	}

	public class PKT_HS2C_END_FLOOR
	{
		public enum Result : byte
		{
			SUCCESS,
			UNKNOWN_ERROR
		}

		public PKT_HS2C_END_FLOOR()
		{
		}

		/// <summary>
		/// The reply carries a long experience value, while the request sends an int amount for the
		/// floor.
		/// </summary>
		public PKT_HS2C_END_FLOOR(ref byte result, ref long currentExp)
		{
			m_result = result;
			m_currentExp = currentExp;
		}

		public PKT_HS2C_END_FLOOR(ref PacketReader reader) : this()
		{
			reader.Read(out m_result);
			reader.Read(out m_currentExp);
		}

		/// <summary>
		/// The result byte is written first, then the experience value, matching the order the
		/// reader constructor expects.
		/// </summary>
		public void Serialize(ref PacketWriter ar)
		{
			ar.Write(m_result);
			ar.Write(m_currentExp);
		}

		public byte m_result;
		public long m_currentExp;
	}
}
