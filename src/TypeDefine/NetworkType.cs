/*
 * Defines message records for a packet protocol: mail attachments, mercenaries, monster drops,
 * packages, quests, rankings, shop entries, refine costs, soul stones and weapons. Each class has
 * a Serialize method that writes its fields to a PacketWriter and an UnSerialize method that reads
 * them back from a PacketReader in the same order. The fields carry no tags, so the order of the
 * calls alone defines the format. Nested records pass the same writer or reader on to their own
 * methods. Lists go out as a UInt16 count followed by each element. The two subclasses of
 * W2ItemData run the base method first and then add their own fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PelveVio;

namespace TypeDefine
{
    /// <summary>
    /// Holds two 64-bit ids and an embedded W2SimpleItem; the embedded item's fields go on the wire
    /// directly after the two ids, with no marker between them.
    /// </summary>
    public class W2MailItem
    {
        public UInt64 m_mailId;
        public UInt64 m_mailItemId;
        /// <summary>
        /// Created with the object, so Serialize and UnSerialize can call it without a null check;
        /// UnSerialize fills this same instance rather than replacing it.
        /// </summary>
        public W2SimpleItem m_item = new W2SimpleItem();

        public W2MailItem()
        {
        }

        /// <summary>
        /// The writer is passed by ref all the way into nested calls, so if PacketWriter is a value
        /// type every call advances the caller's own variable rather than a copy.
        /// </summary>
        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_mailId);
            ar.Write(m_mailItemId);

            // Written last, so the reader must also read the nested item only after both ids.
            m_item.Serialize(ref ar);
        }

        /// <summary>
        /// Must mirror Serialize exactly; reading the ids in a different order would silently swap
        /// their values, since nothing in the data identifies a field.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_mailId);
            reader.Read(out m_mailItemId);

            m_item.UnSerialize(ref reader);
        }
    }

    /// <summary>
    /// Carries the same two leading ids as W2MailItem, but ends in a 32-bit unit index instead of
    /// an embedded item record.
    /// </summary>
    public class W2MailMercenary
    {
        public UInt64 m_mailId;
        public UInt64 m_mailItemId;
        public UInt32 m_unitIndex;

        public W2MailMercenary()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_mailId);
            ar.Write(m_mailItemId);
            ar.Write(m_unitIndex);
        }

        /// <summary>
        /// Reads the two UInt64 ids and then the UInt32, matching the widths Serialize picked for
        /// each field.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_mailId);
            reader.Read(out m_mailItemId);
            reader.Read(out m_unitIndex);
        }
    }

    /// <summary>
    /// Mixes int, string and UInt32 fields; each Write overload is chosen by the field's declared
    /// type, so changing a declared type changes the encoding and must be matched on both sides.
    /// </summary>
    public class W2MercenaryData
    {
        public int m_idx;
        public string m_name;
        public UInt32 m_soulStoneIndex;
        public int m_soulStoneCount;

        public W2MercenaryData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_name);
            ar.Write(m_soulStoneIndex);
            ar.Write(m_soulStoneCount);
        }

        /// <summary>
        /// The string read sits between two numeric reads, so every later field depends on the
        /// string being consumed correctly.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_name);
            reader.Read(out m_soulStoneIndex);
            reader.Read(out m_soulStoneCount);
        }
    }

    /// <summary>
    /// Two ints, always written index first and count second.
    /// </summary>
    public class W2MercenaryExpData
    {
        public int m_idx;
        public int m_soulStoneCount;

        public W2MercenaryExpData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_soulStoneCount);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_soulStoneCount);
        }
    }

    /// <summary>
    /// A 64-bit id, a 32-bit unit index, a string and two ints, in that order on the wire.
    /// </summary>
    public class W2MercenaryInfo
    {
        public UInt64 m_mercenaryId;
        public UInt32 m_unitIndex;
        public string m_nickName;
        public int m_level;
        public int m_equipSlot;

        public W2MercenaryInfo()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_mercenaryId);
            ar.Write(m_unitIndex);
            ar.Write(m_nickName);
            ar.Write(m_level);
            ar.Write(m_equipSlot);
        }

        /// <summary>
        /// Same five reads in the same order and with the same types as Serialize above.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_mercenaryId);
            reader.Read(out m_unitIndex);
            reader.Read(out m_nickName);
            reader.Read(out m_level);
            reader.Read(out m_equipSlot);
        }
    }

    /// <summary>
    /// Two strings follow the index, then four ints; each string has to be read fully before the
    /// int fields after it can line up.
    /// </summary>
    public class W2MercenaryRandomDropPerData
    {
        public int m_idx;
        public string m_name;
        public string m_class;
        public int m_unitIndex;
        public int m_drop1;
        public int m_drop2;

        public W2MercenaryRandomDropPerData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_name);
            ar.Write(m_class);
            ar.Write(m_unitIndex);
            ar.Write(m_drop1);
            ar.Write(m_drop2);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_name);
            reader.Read(out m_class);
            reader.Read(out m_unitIndex);
            reader.Read(out m_drop1);
            reader.Read(out m_drop2);
        }
    }

    /// <summary>
    /// Uses mixed widths: three UInt16 fields around one UInt32. It also serves as the element type
    /// of the list in W2MonsterInfo.
    /// </summary>
    public class W2MonsterDropItem
    {
        public UInt16 m_itemClass;
        public UInt16 m_itemType;
        public UInt32 m_itemIndex;
        public UInt16 m_itemCount;

        public W2MonsterDropItem()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_itemClass);
            ar.Write(m_itemType);
            ar.Write(m_itemIndex);
            ar.Write(m_itemCount);
        }

        /// <summary>
        /// Each read uses the same width as the matching write, so a UInt16 field changed to int
        /// would need both methods changed together.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_itemClass);
            reader.Read(out m_itemType);
            reader.Read(out m_itemIndex);
            reader.Read(out m_itemCount);
        }
    }

    /// <summary>
    /// A one-byte type followed by a count-prefixed list of drop records.
    /// </summary>
    public class W2MonsterInfo
    {
        public byte m_monsterType;
        public List<W2MonsterDropItem> m_dropItems = new List<W2MonsterDropItem>();

        public W2MonsterInfo()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_monsterType);

            // The count is cast to UInt16, so only list sizes from 0 to 65535 can be expressed on
            // the wire. For example, three drops write the type byte, then 3, then three
            // W2MonsterDropItem records back to back.
            UInt16 size = (UInt16)m_dropItems.Count;
            ar.Write(size);
            // The loop counter has the same UInt16 type as the count, so it walks exactly the
            // number of elements that was written.
            for (UInt16 i = 0; i < size; i++)
            {
                W2MonsterDropItem item = m_dropItems[i];
                item.Serialize(ref ar);
            }
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_monsterType);

            // Replaces the list rather than clearing it, so calling UnSerialize twice does not
            // pile up entries. Any other reference to the old list keeps the old contents.
            m_dropItems = new List<W2MonsterDropItem>();
            UInt16 size = 0;
            // A count of 0 leaves the new list empty and skips the loop.
            reader.Read(out size);
            for (UInt16 i = 0; i < size; i++)
            {
                // A new instance per element is needed because the list stores references; reusing
                // one object would make every entry the same record.
                W2MonsterDropItem item = new W2MonsterDropItem();
                item.UnSerialize(ref reader);
                m_dropItems.Add(item);
            }
        }
    }

    /// <summary>
    /// m_lastRecvTime travels as a plain string, and no parsing or format check happens in these
    /// methods.
    /// </summary>
    public class W2PackageInfo
    {
        public UInt64 m_packageID;
        public int m_packageIndex;
        public int m_receivedIndex;
        public string m_lastRecvTime;

        public W2PackageInfo()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_packageID);
            ar.Write(m_packageIndex);
            ar.Write(m_receivedIndex);
            ar.Write(m_lastRecvTime);
        }

        /// <summary>
        /// The UInt64 id comes first, then two ints, then the string, matching Serialize.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_packageID);
            reader.Read(out m_packageIndex);
            reader.Read(out m_receivedIndex);
            reader.Read(out m_lastRecvTime);
        }
    }

    /// <summary>
    /// Six ints, written and read in identical order.
    /// </summary>
    public class W2PackageMercenaryData
    {
        public int m_idx;
        public int m_packageIndex;
        public int m_condition1;
        public int m_condition2;
        public int m_unitIndex;
        public int m_unitCount;

        public W2PackageMercenaryData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_packageIndex);
            ar.Write(m_condition1);
            ar.Write(m_condition2);
            ar.Write(m_unitIndex);
            ar.Write(m_unitCount);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_packageIndex);
            reader.Read(out m_condition1);
            reader.Read(out m_condition2);
            reader.Read(out m_unitIndex);
            reader.Read(out m_unitCount);
        }
    }

    /// <summary>
    /// Four ints followed by a count-prefixed list of W2SimpleItem records, using the same scheme
    /// as W2MonsterInfo.
    /// </summary>
    public class W2PackageRewardData
    {
        public int m_rewardIndex;
        public int m_packageIndex;
        public int m_condition1;
        public int m_condition2;
        public List<W2SimpleItem> m_rewardItems = new List<W2SimpleItem>();

        public W2PackageRewardData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_rewardIndex);
            ar.Write(m_packageIndex);
            ar.Write(m_condition1);
            ar.Write(m_condition2);

            // The UInt16 count goes out right after the fourth int, so a reader has to consume all
            // four ints before it reaches the list length.
            UInt16 size = (UInt16)m_rewardItems.Count;
            ar.Write(size);
            for (UInt16 i = 0; i < size; i++)
            {
                W2SimpleItem item = m_rewardItems[i];
                item.Serialize(ref ar);
            }
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_rewardIndex);
            reader.Read(out m_packageIndex);
            reader.Read(out m_condition1);
            reader.Read(out m_condition2);

            // A fresh list per call, so rewards from an earlier UnSerialize on this object are
            // dropped.
            m_rewardItems = new List<W2SimpleItem>();
            UInt16 size = 0;
            reader.Read(out size);
            for (UInt16 i = 0; i < size; i++)
            {
                // Each reward gets its own W2SimpleItem, so list entries never share an instance.
                W2SimpleItem item = new W2SimpleItem();
                item.UnSerialize(ref reader);
                m_rewardItems.Add(item);
            }
        }
    }

    /// <summary>
    /// Alternates ints and strings across eight fields; the two string fields sit between the count
    /// and the item index.
    /// </summary>
    public class W2QuestData
    {
        public int m_idx;
        public string m_type;
        public int m_targetCount;
        public string m_itemType;
        public string m_itemClass;
        public int m_itemIndex;
        public int m_itemCount;
        public int m_floor;

        public W2QuestData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_type);
            ar.Write(m_targetCount);
            ar.Write(m_itemType);
            ar.Write(m_itemClass);
            ar.Write(m_itemIndex);
            ar.Write(m_itemCount);
            ar.Write(m_floor);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_type);
            reader.Read(out m_targetCount);
            reader.Read(out m_itemType);
            reader.Read(out m_itemClass);
            reader.Read(out m_itemIndex);
            reader.Read(out m_itemCount);
            reader.Read(out m_floor);
        }
    }

    /// <summary>
    /// Two ints, index first and progress second.
    /// </summary>
    public class W2QuestInfo
    {
        public int m_questIndex;
        public int m_questProgress;

        public W2QuestInfo()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_questIndex);
            ar.Write(m_questProgress);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_questIndex);
            reader.Read(out m_questProgress);
        }
    }

    /// <summary>
    /// Besides the scalar fields, carries a list of plain ints, written one by one with no nested
    /// record type.
    /// </summary>
    public class W2RandomBoxDropPerData
    {
        public int m_idx;
        public string m_name;
        public string m_class;
        public int m_consumableItemIndex;
        public int m_drop1;
        public int m_drop2;
        public List<int> m_count = new List<int>();

        public W2RandomBoxDropPerData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_name);
            ar.Write(m_class);
            ar.Write(m_consumableItemIndex);
            ar.Write(m_drop1);
            ar.Write(m_drop2);
            // The count prefix comes right after m_drop2. For example, m_count holding 5 and 10
            // writes 2, then 5, then 10.
            UInt16 size = (UInt16)m_count.Count;
            ar.Write(size);
            for (UInt16 i = 0; i < size; i++)
            {
                int item = m_count[i];
                ar.Write(item);
            }
            ;
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_name);
            reader.Read(out m_class);
            reader.Read(out m_consumableItemIndex);
            reader.Read(out m_drop1);
            reader.Read(out m_drop2);
            // Starts a new list so earlier values are not kept.
            m_count = new List<int>();
            UInt16 size = 0;
            reader.Read(out size);
            for (UInt16 i = 0; i < size; i++)
            {
                // Each int is read straight into a local and appended, keeping the order of the
                // wire data.
                int item;
                reader.Read(out item);;
                m_count.Add(item);
            }
        }
    }

    /// <summary>
    /// The nickname string is the last field, after two ints, two UInt64 ids and two more ints.
    /// </summary>
    public class W2RankingInfo
    {
        public int m_rank;
        public int m_point;
        public UInt64 m_accountId;
        public UInt64 m_heroId;
        public int m_heroicon;
        public int m_heroLevel;
        public string m_nickName;

        public W2RankingInfo()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_rank);
            ar.Write(m_point);
            ar.Write(m_accountId);
            ar.Write(m_heroId);
            ar.Write(m_heroicon);
            ar.Write(m_heroLevel);
            ar.Write(m_nickName);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_rank);
            reader.Read(out m_point);
            reader.Read(out m_accountId);
            reader.Read(out m_heroId);
            reader.Read(out m_heroicon);
            reader.Read(out m_heroLevel);
            reader.Read(out m_nickName);
        }
    }

    /// <summary>
    /// Two ints, level then stone count.
    /// </summary>
    public class W2RefineData
    {
        public int m_itemLevel;
        public int m_CountRefineStone;

        public W2RefineData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_itemLevel);
            ar.Write(m_CountRefineStone);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_itemLevel);
            reader.Read(out m_CountRefineStone);
        }
    }

    /// <summary>
    /// Ten fields of mixed widths: UInt32, int, a UInt16 buy count, a single byte price type and a
    /// trailing string.
    /// </summary>
    public class W2SellingItem
    {
        public UInt32 m_idx;
        public UInt32 m_itemIndex;
        public int m_itemCount;
        public UInt32 m_bonusIndex;
        public int m_bonusCount;
        public int m_packIdx;
        public UInt16 m_buyCnt;
        public byte m_priceType;
        public int m_price;
        public string m_productId;

        public W2SellingItem()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_itemIndex);
            ar.Write(m_itemCount);
            ar.Write(m_bonusIndex);
            ar.Write(m_bonusCount);
            ar.Write(m_packIdx);
            // m_buyCnt and m_priceType are narrower types, so they use the UInt16 and byte
            // overloads rather than the int one.
            ar.Write(m_buyCnt);
            ar.Write(m_priceType);
            ar.Write(m_price);
            ar.Write(m_productId);
        }

        /// <summary>
        /// The reads follow Serialize one for one; the trailing string read has to come last.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_itemIndex);
            reader.Read(out m_itemCount);
            reader.Read(out m_bonusIndex);
            reader.Read(out m_bonusCount);
            reader.Read(out m_packIdx);
            reader.Read(out m_buyCnt);
            reader.Read(out m_priceType);
            reader.Read(out m_price);
            reader.Read(out m_productId);
        }
    }

    /// <summary>
    /// Six fields ending in a byte price type and an int price.
    /// </summary>
    public class W2SellingMercenary
    {
        public UInt32 m_idx;
        public UInt32 m_unitIndex;
        public UInt32 m_bonusIndex;
        public int m_bonusCount;
        public byte m_priceType;
        public int m_price;

        public W2SellingMercenary()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_unitIndex);
            ar.Write(m_bonusIndex);
            ar.Write(m_bonusCount);
            ar.Write(m_priceType);
            ar.Write(m_price);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_unitIndex);
            reader.Read(out m_bonusIndex);
            reader.Read(out m_bonusCount);
            reader.Read(out m_priceType);
            reader.Read(out m_price);
        }
    }

    /// <summary>
    /// Fourteen fields. Each level range is written minimum then maximum, and the string product id
    /// closes the record.
    /// </summary>
    public class W2SellingPackageData
    {
        public UInt32 m_idx;
        public int m_selling;
        public int m_dupulicateBuy;
        public int m_PackageGroupID;
        public int m_BuyHeroLevelMin;
        public int m_BuyHeroLevelMax;
        public int m_BuyFloorLevelMin;
        public int m_BuyFloorLevelMax;
        public int m_linkItemIndex;
        public byte m_priceType;
        public int m_price;
        public UInt32 m_bonusIndex;
        public int m_bonusCount;
        public string m_productId;

        public W2SellingPackageData()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_selling);
            ar.Write(m_dupulicateBuy);
            ar.Write(m_PackageGroupID);
            ar.Write(m_BuyHeroLevelMin);
            ar.Write(m_BuyHeroLevelMax);
            ar.Write(m_BuyFloorLevelMin);
            ar.Write(m_BuyFloorLevelMax);
            ar.Write(m_linkItemIndex);
            ar.Write(m_priceType);
            ar.Write(m_price);
            ar.Write(m_bonusIndex);
            ar.Write(m_bonusCount);
            ar.Write(m_productId);
        }

        /// <summary>
        /// Matches the fourteen writes in the same order and types; inserting a new field means
        /// adding it at the same position in both methods.
        /// </summary>
        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_selling);
            reader.Read(out m_dupulicateBuy);
            reader.Read(out m_PackageGroupID);
            reader.Read(out m_BuyHeroLevelMin);
            reader.Read(out m_BuyHeroLevelMax);
            reader.Read(out m_BuyFloorLevelMin);
            reader.Read(out m_BuyFloorLevelMax);
            reader.Read(out m_linkItemIndex);
            reader.Read(out m_priceType);
            reader.Read(out m_price);
            reader.Read(out m_bonusIndex);
            reader.Read(out m_bonusCount);
            reader.Read(out m_productId);
        }
    }

    /// <summary>
    /// Index, slot type, a byte price type, then price.
    /// </summary>
    public class W2SellingRandomItem
    {
        public UInt32 m_idx;
        public int m_randomSlotType;
        public byte m_priceType;
        public int m_price;

        public W2SellingRandomItem()
        {
        }

        public virtual void Serialize(ref PelveVio.PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_randomSlotType);
            ar.Write(m_priceType);
            ar.Write(m_price);
        }

        public virtual void UnSerialize(ref PelveVio.PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_randomSlotType);
            reader.Read(out m_priceType);
            reader.Read(out m_price);
        }
    }

    /// <summary>
    /// Extends W2ItemData; both overrides delegate to the base first, so the inherited fields come
    /// before m_mercenaryIndex on the wire.
    /// </summary>
    public class W2SoulStoneData : W2ItemData
    {
        public int m_mercenaryIndex;

        public W2SoulStoneData()
        {
        }

        public override void Serialize(ref PelveVio.PacketWriter ar)
        {
            // The base fields must be written before the subclass field, and UnSerialize below
            // keeps that same order.
            base.Serialize(ref ar);
            ar.Write(m_mercenaryIndex);
        }

        public override void UnSerialize(ref PelveVio.PacketReader reader)
        {
            base.UnSerialize(ref reader);
            reader.Read(out m_mercenaryIndex);
        }
    }

    /// <summary>
    /// Follows the same base-first pattern as W2SoulStoneData and appends a float attack value and
    /// two ints.
    /// </summary>
    public class W2WeaponData : W2ItemData
    {
        public float m_ATK;
        public int m_PvariationMin;
        public int m_PvariationMax;

        public W2WeaponData()
        {
        }

        public override void Serialize(ref PelveVio.PacketWriter ar)
        {
            base.Serialize(ref ar);
            // The float uses the float Write overload, so the reader must read it into a float
            // field too.
            ar.Write(m_ATK);
            ar.Write(m_PvariationMin);
            ar.Write(m_PvariationMax);
        }

        public override void UnSerialize(ref PelveVio.PacketReader reader)
        {
            // Reads the inherited fields first, then the float, then the min and max ints, in the
            // order Serialize wrote them.
            base.UnSerialize(ref reader);
            reader.Read(out m_ATK);
            reader.Read(out m_PvariationMin);
            reader.Read(out m_PvariationMax);
        }
    }
}
