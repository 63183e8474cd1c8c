/*
 * Packet classes here each hold public fields and convert them to and from a byte stream in two
 * mirrored ways. A constructor taking a PelveVio.PacketReader reads the fields one after another,
 * and Serialize writes the same fields in the same order to a PacketWriter. The two orders must
 * stay identical, or every field after the first mismatch is misread. Lists go on the wire as a
 * ushort count followed by each element's own Serialize or UnSerialize output. Classes with a byte
 * m_result pair it with a nested Result enum whose underlying type is also byte.
 */
namespace HS_C_Packet
{
    /// <summary>
    /// Holds a list of W2RankingInfo entries and puts it on the wire as a ushort count followed by
    /// the entries.
    /// </summary>
    public class PKT_HS2C_RANKING_LIST_WORLD
    {
        /// <summary>
        /// The field initializer means an empty-constructed packet never has a null list, so
        /// Serialize on a fresh instance writes just a zero count.
        /// </summary>
        public System.Collections.Generic.List<TypeDefine.W2RankingInfo> m_rankInfos = new System.Collections.Generic.List<TypeDefine.W2RankingInfo>();

        public PKT_HS2C_RANKING_LIST_WORLD()
        {
        }

        /// <summary>
        /// Stores the caller's List reference rather than a copy, so anything the caller adds to or
        /// removes from that list before Serialize runs changes what gets written.
        /// </summary>
        public PKT_HS2C_RANKING_LIST_WORLD(ref System.Collections.Generic.List<TypeDefine.W2RankingInfo> rankInfos)
        {
            m_rankInfos = rankInfos;
        }

        public PKT_HS2C_RANKING_LIST_WORLD(ref PelveVio.PacketReader reader)
            : this()
        {
            // The field initializer has already made a list, and this replaces it with another
            // empty one. As a result, the packet's entries come only from the stream.
            m_rankInfos = new System.Collections.Generic.List<TypeDefine.W2RankingInfo>();
            ushort count = 0;
            // The count must be read before any entry, mirroring Serialize. A count of zero leaves
            // the list empty and reads nothing more for this field.
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2RankingInfo temp_rankInfos = new TypeDefine.W2RankingInfo();
                // Each element reads its own fields from the same reader, continuing where the
                // previous element stopped. Entry boundaries therefore depend on W2RankingInfo
                // reading exactly what its Serialize writes.
                temp_rankInfos.UnSerialize(ref reader);
                m_rankInfos.Add(temp_rankInfos);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // Callers must keep the list at 65535 entries or fewer. In the default unchecked
            // context the cast keeps only the low 16 bits, so 70000 entries give a count of 4464
            // (70000 − 65536). The loop then writes only the first 4464 entries, which yields a
            // shorter list that is still consistent.
            ushort count = (ushort)m_rankInfos.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2RankingInfo temp_rankInfos = m_rankInfos[i];
                // Entries are written in list order, and the reader constructor appends them in
                // the same order, so ranking order survives the round trip.
                temp_rankInfos.Serialize(ref ar);
            }
        }
    }


    /// <summary>
    /// Laid out exactly like the world ranking list: a ushort count, then W2RankingInfo entries.
    /// Nothing in the bytes distinguishes the two, so the receiving side has to know which class to
    /// construct.
    /// </summary>
    public class PKT_HS2C_RANKING_LIST_TOWER
    {
        public System.Collections.Generic.List<TypeDefine.W2RankingInfo> m_rankInfos = new System.Collections.Generic.List<TypeDefine.W2RankingInfo>();

        public PKT_HS2C_RANKING_LIST_TOWER()
        {
        }

        public PKT_HS2C_RANKING_LIST_TOWER(ref System.Collections.Generic.List<TypeDefine.W2RankingInfo> rankInfos)
        {
            m_rankInfos = rankInfos;
        }

        public PKT_HS2C_RANKING_LIST_TOWER(ref PelveVio.PacketReader reader)
            : this()
        {
            // As in the world list, this starts from a fresh empty list so that only streamed
            // entries end up in the packet.
            m_rankInfos = new System.Collections.Generic.List<TypeDefine.W2RankingInfo>();
            ushort count = 0;
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2RankingInfo temp_rankInfos = new TypeDefine.W2RankingInfo();
                temp_rankInfos.UnSerialize(ref reader);
                m_rankInfos.Add(temp_rankInfos);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // The same 65535-entry limit applies here, because the count is truncated to ushort
            // before it is written.
            ushort count = (ushort)m_rankInfos.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2RankingInfo temp_rankInfos = m_rankInfos[i];
                temp_rankInfos.Serialize(ref ar);
            }
        }
    }


    /// <summary>
    /// Carries a single ranking entry instead of a list, preceded by a result byte and an int rank
    /// type. The read and write order is result, rankType, playerRank.
    /// </summary>
    public class PKT_HS2C_GET_RANKING
    {
        public byte m_result;
        public int m_rankType;
        /// <summary>
        /// The initializer gives the reader constructor an existing instance to fill in place
        /// through UnSerialize. An empty-constructed packet therefore also serializes a default
        /// W2RankingInfo rather than failing.
        /// </summary>
        public TypeDefine.W2RankingInfo m_playerRank = new TypeDefine.W2RankingInfo();

        public PKT_HS2C_GET_RANKING()
        {
        }

        /// <summary>
        /// m_result is expected to hold a Result value stored as its underlying byte.
        /// </summary>
        public PKT_HS2C_GET_RANKING(ref byte result, ref int rankType, ref TypeDefine.W2RankingInfo playerRank)
        {
            m_result = result;
            m_rankType = rankType;
            m_playerRank = playerRank;
        }

        public PKT_HS2C_GET_RANKING(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_rankType);
            // This must come after the two scalar reads, because Serialize writes playerRank last.
            m_playerRank.UnSerialize(ref reader);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_rankType);
            m_playerRank.Serialize(ref ar);
        }

        /// <summary>
        /// Because the enum's underlying type is byte, (byte)Result.SUCCESS stores into m_result
        /// without loss. SUCCESS is 0, which is also what m_result holds in a packet built with the
        /// empty constructor.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
        }
    }


    //===============================
    // Event Function 2014.08.08
    //===============================

    // event list request
    public class PKT_C2HS_GET_EVENT_LIST
    {
        /// <summary>
        /// The only field, so the whole serialized body is this uint.
        /// </summary>
        public uint m_taskId;

        public PKT_C2HS_GET_EVENT_LIST()
        {
        }

        public PKT_C2HS_GET_EVENT_LIST(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_GET_EVENT_LIST(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }

    /// <summary>
    /// Framed like the ranking lists: a ushort count, then each EventInfo's own serialized fields.
    /// </summary>
    public class PKT_HS2C_GET_EVENT_LIST
    {
        public System.Collections.Generic.List<TypeDefine.EventInfo> m_eventInfo = new System.Collections.Generic.List<TypeDefine.EventInfo>();

        public PKT_HS2C_GET_EVENT_LIST()
        {
        }

        public PKT_HS2C_GET_EVENT_LIST(ref System.Collections.Generic.List<TypeDefine.EventInfo> eventInfo)
        {
            m_eventInfo = eventInfo;
        }

        public PKT_HS2C_GET_EVENT_LIST(ref PelveVio.PacketReader reader)
            : this()
        {
            // Replaces the initializer's list so that only entries read from the stream are
            // present. A zero count leaves it empty.
            m_eventInfo = new System.Collections.Generic.List<TypeDefine.EventInfo>();
            ushort count = 0;
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.EventInfo temp_eventInfo = new TypeDefine.EventInfo();
                temp_eventInfo.UnSerialize(ref reader);
                m_eventInfo.Add(temp_eventInfo);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // Entries beyond 65535 cannot be represented, since the count is truncated to ushort
            // before the loop uses it as its bound.
            ushort count = (ushort)m_eventInfo.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.EventInfo temp_eventInfo = m_eventInfo[i];
                temp_eventInfo.Serialize(ref ar);
            }
        }
    }

    /// <summary>
    /// Holds W2EventItem entries using the same count-then-entries framing as the other list
    /// packets here.
    /// </summary>
    public class PKT_HS2C_GET_EVENT_ITEMS
    {
        public System.Collections.Generic.List<TypeDefine.W2EventItem> m_eventItemList = new System.Collections.Generic.List<TypeDefine.W2EventItem>();

        public PKT_HS2C_GET_EVENT_ITEMS()
        {
        }

        public PKT_HS2C_GET_EVENT_ITEMS(ref System.Collections.Generic.List<TypeDefine.W2EventItem> eventItemList)
        {
            m_eventItemList = eventItemList;
        }

        public PKT_HS2C_GET_EVENT_ITEMS(ref PelveVio.PacketReader reader)
            : this()
        {
            // Starts from an empty list, then appends one W2EventItem per counted entry in stream
            // order.
            m_eventItemList = new System.Collections.Generic.List<TypeDefine.W2EventItem>();
            ushort count = 0;
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2EventItem temp_eventItemList = new TypeDefine.W2EventItem();
                temp_eventItemList.UnSerialize(ref reader);
                m_eventItemList.Add(temp_eventItemList);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // The cast limits the list to 65535 entries; the truncated count is also the loop
            // bound, so the count and the number of entries written always agree.
            ushort count = (ushort)m_eventItemList.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2EventItem temp_eventItemList = m_eventItemList[i];
                temp_eventItemList.Serialize(ref ar);
            }
        }
    }

    /// <summary>
    /// Holds W2EventRecompenseInfo entries, framed as a ushort count followed by the entries.
    /// </summary>
    public class PKT_HS2C_GET_EVENT_RECOMPENSE
    {
        public System.Collections.Generic.List<TypeDefine.W2EventRecompenseInfo> m_eventRecompenseList = new System.Collections.Generic.List<TypeDefine.W2EventRecompenseInfo>();

        public PKT_HS2C_GET_EVENT_RECOMPENSE()
        {
        }

        public PKT_HS2C_GET_EVENT_RECOMPENSE(ref System.Collections.Generic.List<TypeDefine.W2EventRecompenseInfo> eventRecompenseList)
        {
            m_eventRecompenseList = eventRecompenseList;
        }

        public PKT_HS2C_GET_EVENT_RECOMPENSE(ref PelveVio.PacketReader reader)
            : this()
        {
            m_eventRecompenseList = new System.Collections.Generic.List<TypeDefine.W2EventRecompenseInfo>();
            ushort count = 0;
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                // A new instance is created for every entry, so no two list elements share one
                // object filled by UnSerialize.
                TypeDefine.W2EventRecompenseInfo temp_eventRecompenseList = new TypeDefine.W2EventRecompenseInfo();
                temp_eventRecompenseList.UnSerialize(ref reader);
                m_eventRecompenseList.Add(temp_eventRecompenseList);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // Keep the list at 65535 entries or fewer; a larger list is silently cut to the low 16
            // bits of its count.
            ushort count = (ushort)m_eventRecompenseList.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2EventRecompenseInfo temp_eventRecompenseList = m_eventRecompenseList[i];
                temp_eventRecompenseList.Serialize(ref ar);
            }
        }
    }

    /// <summary>
    /// Has no fields and no reader constructor. Serialize writes nothing, so the packet's body is
    /// zero bytes.
    /// </summary>
    public class PKT_HS2C_GET_EVENT_END
    {
        public PKT_HS2C_GET_EVENT_END()
        {
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
        }
    }

    /// <summary>
    /// Request body order: tranTaskId (uint), eventId (ulong), dayIndex (int).
    /// </summary>
    public class PKT_C2HS_GET_REWARD_EVENT_ITEM
    {
        public uint m_tranTaskId;
        public ulong m_eventId;
        public int m_dayIndex;

        public PKT_C2HS_GET_REWARD_EVENT_ITEM()
        {
        }

        public PKT_C2HS_GET_REWARD_EVENT_ITEM(ref uint tranTaskId, ref ulong eventId, ref int dayIndex)
        {
            m_tranTaskId = tranTaskId;
            m_eventId = eventId;
            m_dayIndex = dayIndex;
        }

        /// <summary>
        /// The reads follow the same order as Serialize. Swapping eventId and dayIndex would
        /// misread the widths, because one is ulong and the other int.
        /// </summary>
        public PKT_C2HS_GET_REWARD_EVENT_ITEM(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_tranTaskId);
            reader.Read(out m_eventId);
            reader.Read(out m_dayIndex);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
            ar.Write(m_eventId);
            ar.Write(m_dayIndex);
        }
    }


    /// <summary>
    /// The reply repeats the request's eventId and dayIndex, in the same order, after a leading
    /// result byte.
    /// </summary>
    public class PKT_HS2C_GET_REWARD_EVENT_ITEM
    {
        public byte m_result;
        public ulong m_eventId;
        public int m_dayIndex;

        public PKT_HS2C_GET_REWARD_EVENT_ITEM()
        {
        }

        public PKT_HS2C_GET_REWARD_EVENT_ITEM(ref byte result, ref ulong eventId, ref int dayIndex)
        {
            m_result = result;
            m_eventId = eventId;
            m_dayIndex = dayIndex;
        }

        public PKT_HS2C_GET_REWARD_EVENT_ITEM(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_eventId);
            reader.Read(out m_dayIndex);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_eventId);
            ar.Write(m_dayIndex);
        }

        /// <summary>
        /// m_result is compared against these values after a cast. Bytes 5 through 255 have no name
        /// in this enum.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            DAY_INDEX_ERROR = 2,
            DUPULICATE_RECV_ERROR = 3,
            OVER_MAX_MAIL = 4,
        }
    }
    //===============================
    // Event Function 2014.08.08
    //===============================


    //===============================
    // Cupon Function
    //===============================
    public class PKT_C2HS_USE_CUPON
    {
        public uint m_tranTaskId;
        /// <summary>
        /// Written after the task id. The string encoding is whatever PacketReader and PacketWriter
        /// use for string overloads, and both sides must agree on it.
        /// </summary>
        public string m_cuponString;

        public PKT_C2HS_USE_CUPON()
        {
        }

        public PKT_C2HS_USE_CUPON(ref uint tranTaskId, ref string cuponString)
        {
            m_tranTaskId = tranTaskId;
            m_cuponString = cuponString;
        }

        public PKT_C2HS_USE_CUPON(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_tranTaskId);
            // The string is read second, matching Serialize; reading it first would mix the task
            // id bytes into the string.
            reader.Read(out m_cuponString);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_tranTaskId);
            ar.Write(m_cuponString);
        }
    }

    /// <summary>
    /// The body is a single result byte.
    /// </summary>
    public class PKT_HS2C_USE_CUPON
    {
        public byte m_result;

        public PKT_HS2C_USE_CUPON()
        {
        }

        public PKT_HS2C_USE_CUPON(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_USE_CUPON(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }

        /// <summary>
        /// Here 2 and 3 are coupon-specific outcomes. The same byte values mean other things in
        /// other packets' Result enums.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            USED_CUPON = 2,
            PLYAER_USED_SAME_CUPON = 3,
        }
    }
    //===============================
    // Cupon Function
    //===============================


    //===============================
    // Package Function 2014.08.24
    //===============================

    // package list request
    public class PKT_C2HS_GET_PACKAGE_STATUS_INFO
    {
        /// <summary>
        /// The only field, so this request's body is just the uint task id.
        /// </summary>
        public uint m_taskId;

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO()
        {
        }

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_GET_PACKAGE_STATUS_INFO(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }

    /// <summary>
    /// Carries a W2PackageInfo list with the count-then-entries framing.
    /// PKT_HS2C_GET_PACKAGE_STATUS_INFO, despite the similar name, carries only a result byte.
    /// </summary>
    public class PKT_HS2C_PACKAGE_STATUS_INFO
    {
        public System.Collections.Generic.List<TypeDefine.W2PackageInfo> m_growPackageInfos = new System.Collections.Generic.List<TypeDefine.W2PackageInfo>();

        public PKT_HS2C_PACKAGE_STATUS_INFO()
        {
        }

        public PKT_HS2C_PACKAGE_STATUS_INFO(ref System.Collections.Generic.List<TypeDefine.W2PackageInfo> growPackageInfos)
        {
            m_growPackageInfos = growPackageInfos;
        }

        public PKT_HS2C_PACKAGE_STATUS_INFO(ref PelveVio.PacketReader reader)
            : this()
        {
            // Replaces the initialized list so that only streamed W2PackageInfo entries are kept.
            m_growPackageInfos = new System.Collections.Generic.List<TypeDefine.W2PackageInfo>();
            ushort count = 0;
            reader.Read(out count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2PackageInfo temp_growPackageInfos = new TypeDefine.W2PackageInfo();
                temp_growPackageInfos.UnSerialize(ref reader);
                m_growPackageInfos.Add(temp_growPackageInfos);
            }
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            // Lists over 65535 entries are truncated to the low 16 bits of the count before
            // writing.
            ushort count = (ushort)m_growPackageInfos.Count;
            ar.Write(count);
            for (ushort i = 0; i < count; i++)
            {
                TypeDefine.W2PackageInfo temp_growPackageInfos = m_growPackageInfos[i];
                temp_growPackageInfos.Serialize(ref ar);
            }
        }
    }

    /// <summary>
    /// The body is a single result byte. It shares no fields with PKT_HS2C_PACKAGE_STATUS_INFO.
    /// </summary>
    public class PKT_HS2C_GET_PACKAGE_STATUS_INFO
    {
        public byte m_result;

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO() { }

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_GET_PACKAGE_STATUS_INFO(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }

        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
        }
    }

    public class PKT_HS2C_ACTIVE_PACKAGE
    {
        /// <summary>
        /// System.UInt64 is the same type as ulong, so Read(out) and Write pick the same overloads
        /// as the ulong id fields elsewhere in this file.
        /// </summary>
        public System.UInt64 m_packageID;

        public PKT_HS2C_ACTIVE_PACKAGE() { }

        public PKT_HS2C_ACTIVE_PACKAGE(ref System.UInt64 packageID)
        {
            m_packageID = packageID;
        }

        public PKT_HS2C_ACTIVE_PACKAGE(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_packageID);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_packageID);
        }
    }

    // reward growpackage request
    public class PKT_C2HS_REWARD_PACKAGE
    {
        /// <summary>
        /// Field order on the wire is taskId, packageId, packageIndex, then rewardIndex, both in
        /// Serialize and in the reader constructor.
        /// </summary>
        public uint m_taskId;
        public ulong m_packageId;
        public int m_packageIndex;
        public int m_rewardIndex;

        public PKT_C2HS_REWARD_PACKAGE()
        {
        }

        public PKT_C2HS_REWARD_PACKAGE(ref uint taskId, ref ulong packageId, ref int packageIndex, ref int rewardIndex)
        {
            m_taskId = taskId;
            m_packageId = packageId;
            m_packageIndex = packageIndex;
            m_rewardIndex = rewardIndex;
        }

        public PKT_C2HS_REWARD_PACKAGE(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_packageId);
            reader.Read(out m_packageIndex);
            // rewardIndex is read last, matching Serialize. Any reordering would shift the two int
            // fields.
            reader.Read(out m_rewardIndex);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_packageId);
            ar.Write(m_packageIndex);
            ar.Write(m_rewardIndex);
        }
    }

    public class PKT_HS2C_REWARD_PACKAGE
    {
        public byte m_result;

        public PKT_HS2C_REWARD_PACKAGE() { }

        public PKT_HS2C_REWARD_PACKAGE(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_REWARD_PACKAGE(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }

        /// <summary>
        /// This enum has no UNKNOWN_ERROR. Byte 1 means UNKNOWN_PACKAGE here, so m_result must be
        /// read through this packet's own enum rather than another packet's.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_PACKAGE = 1,
            INVALID_RECV_INDEX = 2,
            INVALID_CONDITION_DAY = 3,
        }
    }
    //===============================
    // Package Function 2014.08.24
    //===============================


    //===============================
    // Mercenary Function 2014.10.15
    //===============================
    public class PKT_C2HS_EQUIP_MERCENARY
    {
        /// <summary>
        /// Request body order: taskId (uint), mercenaryID (ulong), equipSlot (int).
        /// </summary>
        public uint m_taskId;
        public ulong m_mercenaryID;
        public int m_equipSlot;
        public PKT_C2HS_EQUIP_MERCENARY() { }
        public PKT_C2HS_EQUIP_MERCENARY(ref uint taskId, ref ulong mercenaryID, ref int equipSlot)
        {
            m_taskId = taskId;
            m_mercenaryID = mercenaryID;
            m_equipSlot = equipSlot;
        }
        public PKT_C2HS_EQUIP_MERCENARY(ref PelveVio.PacketReader reader)
            : this()
        {
            // The reads mirror Serialize field for field, which keeps the ulong and int widths
            // aligned.
            reader.Read(out m_taskId);
            reader.Read(out m_mercenaryID);
            reader.Read(out m_equipSlot);
        }
        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_mercenaryID);
            ar.Write(m_equipSlot);
        }
    }

    /// <summary>
    /// The body is a single result byte.
    /// </summary>
    public class PKT_HS2C_EQUIP_MERCENARY
    {
        public byte m_result;

        public PKT_HS2C_EQUIP_MERCENARY() { }

        public PKT_HS2C_EQUIP_MERCENARY(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_EQUIP_MERCENARY(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }

        /// <summary>
        /// Only 0 and 1 have names; any other byte has no matching Result member.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
        }
    }
    //===============================
    // Mercenary Function 2014.10.15
    //===============================


    //===============================
    // Quest Function 2014.10.21
    //===============================
    public class PKT_C2HS_REWARD_QUEST
    {
        /// <summary>
        /// Request body order: taskId (uint) then questIndex (int).
        /// </summary>
        public uint m_taskId;
        public int m_questIndex;
        public PKT_C2HS_REWARD_QUEST() { }
        public PKT_C2HS_REWARD_QUEST(ref uint taskId, ref int questIndex)
        {
            m_taskId = taskId;
            m_questIndex = questIndex;
        }
        public PKT_C2HS_REWARD_QUEST(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_questIndex);
        }
        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_questIndex);
        }
    }

    /// <summary>
    /// The body is a single result byte, interpreted through this class's Result enum.
    /// </summary>
    public class PKT_HS2C_REWARD_QUEST
    {
        public byte m_result;

        public PKT_HS2C_REWARD_QUEST() { }

        public PKT_HS2C_REWARD_QUEST(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_REWARD_QUEST(ref PelveVio.PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_result);
        }

        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
        }
    }

    /// <summary>
    /// Carries no task id and no result byte. The body is just two ints, quest index then progress,
    /// in that order in both directions.
    /// </summary>
    public class PKT_HS2C_PROGRESS_QUEST
    {
        public int m_questIndex;
        public int m_questprogress;
        public PKT_HS2C_PROGRESS_QUEST() { }
        public PKT_HS2C_PROGRESS_QUEST(ref int questIndex, ref int questprogress)
        {
            m_questIndex = questIndex;
            m_questprogress = questprogress;
        }
        public PKT_HS2C_PROGRESS_QUEST(ref PelveVio.PacketReader reader)
            : this()
        {
            // Index is read before progress; because both are ints, reversing the order would not
            // fail but would silently swap the two values.
            reader.Read(out m_questIndex);
            reader.Read(out m_questprogress);
        }
        public void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_questIndex);
            ar.Write(m_questprogress);
        }
    }
    //===============================
    // Quest Function 2014.10.21
    //===============================
}
