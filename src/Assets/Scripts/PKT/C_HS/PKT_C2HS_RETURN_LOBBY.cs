/*
 * Reports a return to the lobby with what was gained: task id, return type, floor id, experience,
 * gold, kill info and dropped items. The reader constructor and Serialize handle these fields in
 * the same order. The kill info and each item read and write their own bytes through UnSerialize
 * and Serialize. The scalars, the nested object and the counted list must keep this sequence on
 * both sides.
 */
using System;
using System.Collections.Generic;
using PelveVio;
using TypeDefine;

namespace HS_C_Packet
{
	public class PKT_C2HS_RETURN_LOBBY
	{
		/// <summary>
		/// Its members have the same byte values as the cases listed on m_returnType, plus
		/// END_WORLD as 2.
		/// </summary>
		public enum Result : byte
		{
			USE_PORTAL = 0,
			PLAYER_DIE = 1,
			END_WORLD = 2,
		}
		
		public uint m_taskId;
		public byte m_returnType; //! 0: 이전 포탈로 바로가기, 1: 플레이어 사망
		public ushort m_floorId; //! 월드 ID
		public int m_getCurrentFloorExp; //! 월드 오픈후 경험치 획득양
		public int m_getGold; //! 월드 오픈후 골드 획득양
		public TypeDefine.MonsterKillInfo m_monsterKillInfo; //! 월드 오픈후 몬스터 처치정보
		public List<TypeDefine.W2SimpleItem> m_dropItems; //! 월드동안 획득한 아이템 목록
		
		public PKT_C2HS_RETURN_LOBBY()
		{
			m_monsterKillInfo = new TypeDefine.MonsterKillInfo();
			m_dropItems = new List<TypeDefine.W2SimpleItem>();
		}
		
		/// <summary>
		/// Keeps the caller's list object itself, not a copy, so the caller's later changes to it
		/// show up when Serialize runs.
		/// </summary>
		public PKT_C2HS_RETURN_LOBBY(ref uint taskId, ref byte returnType, ref ushort floorId, ref int getCurrentFloorExp, ref int getGold, ref TypeDefine.MonsterKillInfo monsterKillInfo, ref List<TypeDefine.W2SimpleItem> dropItems)
		{
			m_taskId = taskId;
			m_returnType = returnType;
			m_floorId = floorId;
			m_getCurrentFloorExp = getCurrentFloorExp;
			m_getGold = getGold;
			m_monsterKillInfo = monsterKillInfo;
			m_dropItems = dropItems;
		}
		
		public PKT_C2HS_RETURN_LOBBY( ref PacketReader reader ) : this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_returnType);
			reader.Read(out m_floorId);
			reader.Read(out m_getCurrentFloorExp);
			reader.Read(out m_getGold);
			// Relies on this() having created m_monsterKillInfo, which UnSerialize then fills from
			// the reader.
			m_monsterKillInfo.UnSerialize( ref reader );
			m_dropItems = new List<TypeDefine.W2SimpleItem>();
			{
				UInt16 nCount = 0;
				reader.Read(out nCount);
				for (UInt16 i = 0; i < nCount; ++i)
				{
					TypeDefine.W2SimpleItem __value = new TypeDefine.W2SimpleItem(); __value.UnSerialize( ref reader );
					m_dropItems.Add(__value);
				}
			}
		}
		
		public void Serialize( ref PacketWriter ar )
		{
			ar.Write(m_taskId);
			ar.Write(m_returnType);
			ar.Write(m_floorId);
			ar.Write(m_getCurrentFloorExp);
			ar.Write(m_getGold);
			m_monsterKillInfo.Serialize( ref ar );
			// Each item writes its own bytes after this UInt16 count, which tells the reader how
			// many UnSerialize calls to make. Keep the list at 65535 items or fewer.
			ar.Write((UInt16)m_dropItems.Count);
			foreach (TypeDefine.W2SimpleItem _value in m_dropItems)
			{
				TypeDefine.W2SimpleItem __value = _value;
				__value.Serialize( ref ar );
			}
		}
	};
}
