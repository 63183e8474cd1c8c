using System.Collections.Generic;
using HS_C_Packet;
using PelveVio;
using TypeDefine;
using Xunit;

public class PacketTests
{
    [Fact]
    public void RequestReadsBackThroughItsPacketClass()
    {
        W2Item item = new W2Item();
        item.m_itemBase.m_itemId = 9000000001UL;
        item.m_itemBase.m_itemIndex = 100203;
        item.m_itemLevel = 7;
        item.m_options.Add(new ItemOption { m_optionIndex = 3, m_optionValue = -15, m_optionValue2 = 40 });
        ISND snd = new SND_C2HS_CHAT_MSG_ITEM(2, item, "검 자랑 sword");

        PacketWriter ar = new PacketWriter(snd.GetBufferSize());
        snd.RPC(ref ar);

        byte[] buffer = ar.GetBuffer.m_buffer;
        PacketReader reader = new PacketReader(ref buffer, 0, ar.GetBuffer.m_length);
        ushort group, protocol;
        reader.Read(out group);
        reader.Read(out protocol);
        PKT_C2HS_CHAT_MSG_ITEM pkt = new PKT_C2HS_CHAT_MSG_ITEM(ref reader);

        Assert.Equal(0, group);
        Assert.Equal(2006, protocol);
        Assert.Equal(2, pkt.m_communityType);
        Assert.Equal("검 자랑 sword", pkt.m_chatMsg);
        Assert.Equal(9000000001UL, pkt.m_item.m_itemBase.m_itemId);
        Assert.Equal(100203u, pkt.m_item.m_itemBase.m_itemIndex);
        Assert.Equal(7, pkt.m_item.m_itemLevel);
        Assert.Single(pkt.m_item.m_options);
        Assert.Equal(3u, pkt.m_item.m_options[0].m_optionIndex);
        Assert.Equal(-15, pkt.m_item.m_options[0].m_optionValue);
        Assert.Equal(40, pkt.m_item.m_options[0].m_optionValue2);
    }

    [Fact]
    public void ReplyWithListAndStringsSurvivesSerialize()
    {
        List<MailInfo> mails = new List<MailInfo>
        {
            new MailInfo { m_mailId = 1, m_title = "상점 구매", m_sender = "GM", m_limiteTime = "2015-01-31", m_reserved1 = -1 },
            new MailInfo { m_mailId = ulong.MaxValue, m_title = "", m_sender = null, m_limiteTime = "x", m_reserved2 = 7 },
        };
        PKT_HS2C_GET_MY_MAIL_LIST sent = new PKT_HS2C_GET_MY_MAIL_LIST(ref mails);

        PacketWriter ar = new PacketWriter(16);
        sent.Serialize(ref ar);
        byte[] buffer = ar.GetBuffer.m_buffer;
        PacketReader reader = new PacketReader(ref buffer, 0, ar.GetBuffer.m_length);
        PKT_HS2C_GET_MY_MAIL_LIST got = new PKT_HS2C_GET_MY_MAIL_LIST(ref reader);

        Assert.Equal(2, got.m_mailList.Count);
        Assert.Equal(1UL, got.m_mailList[0].m_mailId);
        Assert.Equal("상점 구매", got.m_mailList[0].m_title);
        Assert.Equal("GM", got.m_mailList[0].m_sender);
        Assert.Equal("2015-01-31", got.m_mailList[0].m_limiteTime);
        Assert.Equal(-1, got.m_mailList[0].m_reserved1);
        Assert.Equal(ulong.MaxValue, got.m_mailList[1].m_mailId);
        Assert.Equal("", got.m_mailList[1].m_sender);
        Assert.Equal(7, got.m_mailList[1].m_reserved2);
    }
}
