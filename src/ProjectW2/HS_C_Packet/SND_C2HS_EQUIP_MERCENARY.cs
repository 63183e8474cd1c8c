/*
 * Packages a mercenary equip request for the host. The constructor hands the task id, mercenary ID
 * and equip slot to the packet body by ref. RPC writes a zero service code, then the protocol
 * code, then the body.
 */
namespace HS_C_Packet
{
	public struct SND_C2HS_EQUIP_MERCENARY : PelveVio.ISND
	{
		public PKT_C2HS_EQUIP_MERCENARY		m_pkt;
		
        public SND_C2HS_EQUIP_MERCENARY
		( 
			System.UInt32 taskId
			, System.UInt64 mercenaryID
			, System.Int32 equipSlot
		)
		{
			m_pkt = new PKT_C2HS_EQUIP_MERCENARY
			( 
				ref taskId
				, ref mercenaryID
				, ref equipSlot
			);
		}
		
		#region ISND Members

		public byte		IsEncrypt()
		{
			return 1;
		}

		public int		GetBufferSize()
		{
			return 2048;
		}
		
		public void		RPC(ref PelveVio.PacketWriter ar)
		{
			System.UInt16 service = 0;
			ar.Write( service );
			System.UInt16 protocol = (System.UInt16)HS_C_Constants.eProtocol.PRT_C2HS_EQUIP_MERCENARY;
			ar.Write( protocol );

			m_pkt.Serialize( ref ar );
		}

		#endregion		
	}
}
