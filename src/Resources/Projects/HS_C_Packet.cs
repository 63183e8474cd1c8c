/*
 * Builds outgoing client-to-server messages. Each struct builds a payload object in its
 * constructor, and its RPC writes a two-value UInt16 header and then that payload into a
 * PacketWriter the caller supplies. The header is always 0 followed by a number that differs for
 * every struct here. The payload's own Serialize then writes through the same writer, after the
 * header. IsEncrypt returns 0 for the first three structs (the two keep-alives and the version
 * check) and 1 for all the others, and GetBufferSize returns 2048 for every struct; no state is
 * shared between them.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet {
/// <summary>
/// Sends a payload built from a single byte argument, and it is one of the three structs whose
/// IsEncrypt returns 0.
/// </summary>
public struct SND_C2HS_KEEP_ALIVE : ISND {
	/// <summary>
	/// The payload this struct carries; RPC serializes it after the header, so it must be filled
	/// before RPC runs.
	/// </summary>
	public PKT_C2HS_KEEP_ALIVE m_pkt;
	/// <summary>
	/// Temp is this constructor's own copy of the caller's argument, so passing it by ref to the
	/// payload constructor cannot change the variable the caller passed in.
	/// </summary>
	public SND_C2HS_KEEP_ALIVE( byte Temp ) {
		m_pkt = new PKT_C2HS_KEEP_ALIVE( ref Temp );
	}
	public byte IsEncrypt() { 
		return 0;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		// temp is declared UInt16 so each Write call binds to a 16-bit overload; a bare literal
		// such as 0 would be typed int instead.
		UInt16 temp;
		temp = 0;
		// The first header value is 0 in every struct in this namespace.
		ar.Write( temp );	
		temp = 1;
		// The second header value, 1 here, is distinct across all structs shown, so it is what
		// separates this message's header from the others'.
		ar.Write( temp );	
		// The payload is written last, through the same ref writer, so it lands directly after the
		// two header values.
		m_pkt.Serialize( ref ar );
	}
}

/// <summary>
/// Unlike its neighbours this struct declares no constructor, so m_pkt keeps its default value
/// unless the caller assigns it before RPC.
/// </summary>
public struct SND_C2HS_USER_KEEP_ALIVE : ISND {
	public PKT_C2HS_USER_KEEP_ALIVE m_pkt;
	public byte IsEncrypt() { 
		return 0;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// For this struct RPC writes 0, then 3, then whatever m_pkt serializes.
		temp = 3;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_CHECK_VERSION : ISND {
	public PKT_C2HS_CHECK_VERSION m_pkt;
	/// <summary>
	/// The three arguments are handed on in this order: clientVersion, OSType, packetVersion. Only
	/// this constructor's copies are passed by ref, so the String reference the caller holds cannot
	/// be reassigned from here.
	/// </summary>
	public SND_C2HS_CHECK_VERSION( String clientVersion, byte OSType, int packetVersion ) {
		m_pkt = new PKT_C2HS_CHECK_VERSION( ref clientVersion, ref OSType, ref packetVersion );
	}
	/// <summary>
	/// This is the last struct returning 0; from SND_C2HS_USER_LOGIN onward every IsEncrypt returns
	/// 1.
	/// </summary>
	public byte IsEncrypt() { 
		return 0;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 5;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_USER_LOGIN : ISND {
	public PKT_C2HS_USER_LOGIN m_pkt;
	/// <summary>
	/// Mixes 32-bit and 64-bit ids with an int; the values are passed to the payload constructor in
	/// declaration order.
	/// </summary>
	public SND_C2HS_USER_LOGIN( UInt32 hostRoomID, UInt32 taskId, UInt64 accountId, int otpkey ) {
		m_pkt = new PKT_C2HS_USER_LOGIN( ref hostRoomID, ref taskId, ref accountId, ref otpkey );
	}
	/// <summary>
	/// The first struct in this namespace whose IsEncrypt returns 1.
	/// </summary>
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 500;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_USER_RE_LOGIN : ISND {
	public PKT_C2HS_USER_RE_LOGIN m_pkt;
	/// <summary>
	/// Takes a String token in place of the int and task id that the plain login uses.
	/// </summary>
	public SND_C2HS_USER_RE_LOGIN( UInt32 hostRoomID, UInt64 accountId, String gameToken ) {
		m_pkt = new PKT_C2HS_USER_RE_LOGIN( ref hostRoomID, ref accountId, ref gameToken );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// Worked example: RPC writes 0, then 502, then the serialized payload.
		temp = 502;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_INIT_NEW_VI : ISND {
	public PKT_C2HS_INIT_NEW_VI m_pkt;
	/// <summary>
	/// taskId comes first here, as it does in most constructors below; the few without it are noted
	/// where they appear.
	/// </summary>
	public SND_C2HS_INIT_NEW_VI( UInt32 taskId, UInt32 heroIndex, String nickName ) {
		m_pkt = new PKT_C2HS_INIT_NEW_VI( ref taskId, ref heroIndex, ref nickName );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 504;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_GET_MY_INFO : ISND {
	public PKT_C2HS_GET_MY_INFO m_pkt;
	/// <summary>
	/// Takes only a taskId. GET_MY_ITEM_INFO, GET_MY_MAIL_LIST, READ_ALL_MAIL, ENTER_SHOP,
	/// ENTER_PACKAGE_SHOP and RESURRECTION share this one-argument shape and differ in their header
	/// ids.
	/// </summary>
	public SND_C2HS_GET_MY_INFO( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_GET_MY_INFO( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 1000;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_GET_MY_ITEM_INFO : ISND {
	public PKT_C2HS_GET_MY_ITEM_INFO m_pkt;
	public SND_C2HS_GET_MY_ITEM_INFO( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_GET_MY_ITEM_INFO( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// 1016 is the id written for this struct.
		temp = 1016;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_GET_MY_MAIL_LIST : ISND {
	public PKT_C2HS_GET_MY_MAIL_LIST m_pkt;
	public SND_C2HS_GET_MY_MAIL_LIST( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_GET_MY_MAIL_LIST( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 1500;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_RECEIVE_MAIL_ITEM : ISND {
	public PKT_C2HS_RECEIVE_MAIL_ITEM m_pkt;
	/// <summary>
	/// The mail id is 64-bit while taskId stays 32-bit, matching the parameter types the payload
	/// constructor is called with.
	/// </summary>
	public SND_C2HS_RECEIVE_MAIL_ITEM( UInt32 taskId, UInt64 mailID ) {
		m_pkt = new PKT_C2HS_RECEIVE_MAIL_ITEM( ref taskId, ref mailID );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 1505;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_READ_ALL_MAIL : ISND {
	public PKT_C2HS_READ_ALL_MAIL m_pkt;
	public SND_C2HS_READ_ALL_MAIL( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_READ_ALL_MAIL( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 1507;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_COMMUNITY : ISND {
	public PKT_C2HS_ENTER_COMMUNITY m_pkt;
	/// <summary>
	/// communityType is a byte and communityName a String; they follow taskId in that order.
	/// </summary>
	public SND_C2HS_ENTER_COMMUNITY( UInt32 taskId, byte communityType, String communityName ) {
		m_pkt = new PKT_C2HS_ENTER_COMMUNITY( ref taskId, ref communityType, ref communityName );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2000;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_COMMUNITY_NEW_VI : ISND {
	public PKT_C2HS_ENTER_COMMUNITY_NEW_VI m_pkt;
	/// <summary>
	/// Same as ENTER_COMMUNITY minus the community name.
	/// </summary>
	public SND_C2HS_ENTER_COMMUNITY_NEW_VI( UInt32 taskId, byte communityType ) {
		m_pkt = new PKT_C2HS_ENTER_COMMUNITY_NEW_VI( ref taskId, ref communityType );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2001;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_CHAT_MSG : ISND {
	public PKT_C2HS_CHAT_MSG m_pkt;
	/// <summary>
	/// Carries no taskId, only the community type byte and the message text.
	/// </summary>
	public SND_C2HS_CHAT_MSG( byte communityType, String chatMsg ) {
		m_pkt = new PKT_C2HS_CHAT_MSG( ref communityType, ref chatMsg );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2004;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_CHAT_MSG_ITEM : ISND {
	public PKT_C2HS_CHAT_MSG_ITEM m_pkt;
	/// <summary>
	/// The W2Item argument sits between the community type and the text, and all three go by ref to
	/// the payload constructor in that order.
	/// </summary>
	public SND_C2HS_CHAT_MSG_ITEM( byte communityType, TypeDefine.W2Item item, String chatMsg ) {
		m_pkt = new PKT_C2HS_CHAT_MSG_ITEM( ref communityType, ref item, ref chatMsg );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// Header id 2006, two above plain CHAT_MSG's 2004.
		temp = 2006;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_SHOP : ISND {
	public PKT_C2HS_ENTER_SHOP m_pkt;
	public SND_C2HS_ENTER_SHOP( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_ENTER_SHOP( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2500;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_PACKAGE_SHOP : ISND {
	public PKT_C2HS_ENTER_PACKAGE_SHOP m_pkt;
	public SND_C2HS_ENTER_PACKAGE_SHOP( UInt32 taskId ) {
		m_pkt = new PKT_C2HS_ENTER_PACKAGE_SHOP( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2503;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_BEGIN_AD : ISND {
	public PKT_C2HS_BEGIN_AD m_pkt;
	/// <summary>
	/// The byte parameter named temp belongs to this constructor only; RPC's local temp is a
	/// separate variable in a separate method.
	/// </summary>
	public SND_C2HS_BEGIN_AD( byte temp ) {
		m_pkt = new PKT_C2HS_BEGIN_AD( ref temp );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2507;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_END_AD : ISND {
	public PKT_C2HS_END_AD m_pkt;
	/// <summary>
	/// END_AD, BUY_SHOP_ITEM and BUY_SHOP_SLOT take the same (taskId, shopIdx) arguments. Their
	/// headers differ (2509, 2513, 2517), and so does whatever their separate payload types
	/// serialize.
	/// </summary>
	public SND_C2HS_END_AD( UInt32 taskId, int shopIdx ) {
		m_pkt = new PKT_C2HS_END_AD( ref taskId, ref shopIdx );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2509;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_GAMBLE_ITEM : ISND {
	public PKT_C2HS_GAMBLE_ITEM m_pkt;
	/// <summary>
	/// gambleIndex is an int that is passed on unchanged, like shopIdx in the shop structs.
	/// </summary>
	public SND_C2HS_GAMBLE_ITEM( UInt32 taskId, int gambleIndex ) {
		m_pkt = new PKT_C2HS_GAMBLE_ITEM( ref taskId, ref gambleIndex );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2511;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_BUY_SHOP_ITEM : ISND {
	public PKT_C2HS_BUY_SHOP_ITEM m_pkt;
	public SND_C2HS_BUY_SHOP_ITEM( UInt32 taskId, int shopIdx ) {
		m_pkt = new PKT_C2HS_BUY_SHOP_ITEM( ref taskId, ref shopIdx );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2513;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_BUY_SHOP_PACKAGE_ITEM : ISND {
	public PKT_C2HS_BUY_SHOP_PACKAGE_ITEM m_pkt;
	/// <summary>
	/// Takes a package index in place of a shop index, with header id 2515.
	/// </summary>
	public SND_C2HS_BUY_SHOP_PACKAGE_ITEM( UInt32 taskId, int shopPackageIdx ) {
		m_pkt = new PKT_C2HS_BUY_SHOP_PACKAGE_ITEM( ref taskId, ref shopPackageIdx );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2515;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_BUY_SHOP_SLOT : ISND {
	public PKT_C2HS_BUY_SHOP_SLOT m_pkt;
	public SND_C2HS_BUY_SHOP_SLOT( UInt32 taskId, int shopIdx ) {
		m_pkt = new PKT_C2HS_BUY_SHOP_SLOT( ref taskId, ref shopIdx );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2517;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_CHECK_BILL : ISND {
	public PKT_C2HS_CHECK_BILL m_pkt;
	/// <summary>
	/// The two Strings follow taskId and shopIdx; their length affects how much the payload writes,
	/// while GetBufferSize stays at 2048.
	/// </summary>
	public SND_C2HS_CHECK_BILL( UInt32 taskId, int shopIdx, String purchaseData, String signature ) {
		m_pkt = new PKT_C2HS_CHECK_BILL( ref taskId, ref shopIdx, ref purchaseData, ref signature );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2520;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_CHECK_BILL_DEV : ISND {
	public PKT_C2HS_CHECK_BILL_DEV m_pkt;
	/// <summary>
	/// Five arguments: a 64-bit transactionId and two Strings follow taskId and shopIdx.
	/// </summary>
	public SND_C2HS_CHECK_BILL_DEV( UInt32 taskId, int shopIdx, UInt64 transactionId, String productId, String orderId ) {
		m_pkt = new PKT_C2HS_CHECK_BILL_DEV( ref taskId, ref shopIdx, ref transactionId, ref productId, ref orderId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 2521;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_WORLD : ISND {
	public PKT_C2HS_ENTER_WORLD m_pkt;
	/// <summary>
	/// ENTER_WORLD, WARP_ENTER_WORLD, ENTER_TOWER and REWARD_CHALLENGE_TOWER all take (taskId,
	/// floorId) with a 16-bit floorId; only the header ids 3000, 3002, 3004 and 3008 differ here.
	/// </summary>
	public SND_C2HS_ENTER_WORLD( UInt32 taskId, UInt16 floorId ) {
		m_pkt = new PKT_C2HS_ENTER_WORLD( ref taskId, ref floorId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3000;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_WARP_ENTER_WORLD : ISND {
	public PKT_C2HS_WARP_ENTER_WORLD m_pkt;
	public SND_C2HS_WARP_ENTER_WORLD( UInt32 taskId, UInt16 floorId ) {
		m_pkt = new PKT_C2HS_WARP_ENTER_WORLD( ref taskId, ref floorId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// Worked example: RPC writes 0, 3002, then the payload.
		temp = 3002;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENTER_TOWER : ISND {
	public PKT_C2HS_ENTER_TOWER m_pkt;
	public SND_C2HS_ENTER_TOWER( UInt32 taskId, UInt16 floorId ) {
		m_pkt = new PKT_C2HS_ENTER_TOWER( ref taskId, ref floorId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3004;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_LEAVE_TOWER : ISND {
	public PKT_C2HS_LEAVE_TOWER m_pkt;
	/// <summary>
	/// Adds a bool isClear after the same taskId and floorId that ENTER_TOWER takes.
	/// </summary>
	public SND_C2HS_LEAVE_TOWER( UInt32 taskId, UInt16 floorId, bool isClear ) {
		m_pkt = new PKT_C2HS_LEAVE_TOWER( ref taskId, ref floorId, ref isClear );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3006;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_REWARD_CHALLENGE_TOWER : ISND {
	public PKT_C2HS_REWARD_CHALLENGE_TOWER m_pkt;
	public SND_C2HS_REWARD_CHALLENGE_TOWER( UInt32 taskId, UInt16 floorId ) {
		m_pkt = new PKT_C2HS_REWARD_CHALLENGE_TOWER( ref taskId, ref floorId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3008;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_END_FLOOR : ISND {
	public PKT_C2HS_END_FLOOR m_pkt;
	/// <summary>
	/// Has the largest argument list so far. The caller's dropItems List reference is what gets
	/// handed on, so the payload's size depends on how many items it holds when serialized.
	/// Reassigning the parameter copy inside the payload constructor would not reach the caller's
	/// variable.
	/// </summary>
	public SND_C2HS_END_FLOOR( UInt32 taskId, UInt16 floorId, int getCurrentFloorExp, Int32 getGold, TypeDefine.MonsterKillInfo monsterKillInfo, List<TypeDefine.W2SimpleItem> dropItems ) {
		m_pkt = new PKT_C2HS_END_FLOOR( ref taskId, ref floorId, ref getCurrentFloorExp, ref getGold, ref monsterKillInfo, ref dropItems );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3011;
		// 3011 is written ahead of the floor results.
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_RETURN_LOBBY : ISND {
	public PKT_C2HS_RETURN_LOBBY m_pkt;
	/// <summary>
	/// Takes END_FLOOR's arguments with a returnType byte inserted after taskId; the order passed
	/// to the payload constructor matches this parameter list.
	/// </summary>
	public SND_C2HS_RETURN_LOBBY( UInt32 taskId, byte returnType, UInt16 floorId, int getCurrentFloorExp, Int32 getGold, TypeDefine.MonsterKillInfo monsterKillInfo, List<TypeDefine.W2SimpleItem> dropItems ) {
		m_pkt = new PKT_C2HS_RETURN_LOBBY( ref taskId, ref returnType, ref floorId, ref getCurrentFloorExp, ref getGold, ref monsterKillInfo, ref dropItems );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3014;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_LEVEL_UP : ISND {
	public PKT_C2HS_LEVEL_UP m_pkt;
	/// <summary>
	/// Has no taskId; the single int argument is all the payload constructor receives.
	/// </summary>
	public SND_C2HS_LEVEL_UP( int accoumExp ) {
		m_pkt = new PKT_C2HS_LEVEL_UP( ref accoumExp );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3017;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_RESURRECTION : ISND {
	public PKT_C2HS_RESURRECTION m_pkt;
	public SND_C2HS_RESURRECTION( UInt32 taskId ) {
		// One of the taskId-only constructors; header id 3019.
		m_pkt = new PKT_C2HS_RESURRECTION( ref taskId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3019;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_ENCHANT_SLOT : ISND {
	public PKT_C2HS_ENCHANT_SLOT m_pkt;
	/// <summary>
	/// slotType is UInt16, the same width as the floorId used by the world and tower structs.
	/// </summary>
	public SND_C2HS_ENCHANT_SLOT( UInt32 taskId, UInt16 slotType ) {
		m_pkt = new PKT_C2HS_ENCHANT_SLOT( ref taskId, ref slotType );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3021;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_REFINE_ITEM : ISND {
	public PKT_C2HS_REFINE_ITEM m_pkt;
	/// <summary>
	/// REFINE_ITEM, IDENTIFY_ITEM and OPEN_RANDOM_BOX all take a 32-bit taskId and a 64-bit item
	/// id; their header ids are 3023, 3500 and 3502.
	/// </summary>
	public SND_C2HS_REFINE_ITEM( UInt32 taskId, UInt64 itemID ) {
		m_pkt = new PKT_C2HS_REFINE_ITEM( ref taskId, ref itemID );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3023;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_IDENTIFY_ITEM : ISND {
	public PKT_C2HS_IDENTIFY_ITEM m_pkt;
	public SND_C2HS_IDENTIFY_ITEM( UInt32 taskId, UInt64 itemId ) {
		m_pkt = new PKT_C2HS_IDENTIFY_ITEM( ref taskId, ref itemId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3500;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_OPEN_RANDOM_BOX : ISND {
	public PKT_C2HS_OPEN_RANDOM_BOX m_pkt;
	public SND_C2HS_OPEN_RANDOM_BOX( UInt32 taskId, UInt64 itemId ) {
		m_pkt = new PKT_C2HS_OPEN_RANDOM_BOX( ref taskId, ref itemId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3502;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_USE_ITEM : ISND {
	public PKT_C2HS_USE_ITEM m_pkt;
	/// <summary>
	/// Has no taskId, and it is the only constructor here that takes both a 64-bit itemId and a
	/// 32-bit itemIndex, followed by an int count.
	/// </summary>
	public SND_C2HS_USE_ITEM( UInt64 itemId, UInt32 itemIndex, int useCount ) {
		m_pkt = new PKT_C2HS_USE_ITEM( ref itemId, ref itemIndex, ref useCount );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3504;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_SELL_ITEM : ISND {
	public PKT_C2HS_SELL_ITEM m_pkt;
	/// <summary>
	/// SELL_ITEM, DECOMPOSITION_ITEM and TRAVELBAG_TO_STORAGE_ITEM take the same (taskId,
	/// List&lt;UInt64&gt;) arguments. The list's element count drives how much the payload can
	/// write, and an empty list is passed on like any other.
	/// </summary>
	public SND_C2HS_SELL_ITEM( UInt32 taskId, List<UInt64> itemIds ) {
		m_pkt = new PKT_C2HS_SELL_ITEM( ref taskId, ref itemIds );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3506;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_DECOMPOSITION_ITEM : ISND {
	public PKT_C2HS_DECOMPOSITION_ITEM m_pkt;
	public SND_C2HS_DECOMPOSITION_ITEM( UInt32 taskId, List<UInt64> itemIds ) {
		m_pkt = new PKT_C2HS_DECOMPOSITION_ITEM( ref taskId, ref itemIds );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3508;
		// 3508 separates this from SELL_ITEM's 3506, since the constructor arguments are the same.
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_EQUIP_ITEM : ISND {
	public PKT_C2HS_EQUIP_ITEM m_pkt;
	/// <summary>
	/// Requires taskId, slot and item id, whereas UNEQUIP_ITEM below needs only the slot.
	/// </summary>
	public SND_C2HS_EQUIP_ITEM( UInt32 taskId, UInt16 equipSlot, UInt64 itemId ) {
		m_pkt = new PKT_C2HS_EQUIP_ITEM( ref taskId, ref equipSlot, ref itemId );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3510;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_UNEQUIP_ITEM : ISND {
	public PKT_C2HS_UNEQUIP_ITEM m_pkt;
	/// <summary>
	/// Only the 16-bit equipSlot is passed; there is no taskId or item id.
	/// </summary>
	public SND_C2HS_UNEQUIP_ITEM( UInt16 equipSlot ) {
		m_pkt = new PKT_C2HS_UNEQUIP_ITEM( ref equipSlot );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		temp = 3512;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_TRAVELBAG_TO_STORAGE_ITEM : ISND {
	public PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM m_pkt;
	public SND_C2HS_TRAVELBAG_TO_STORAGE_ITEM( UInt32 taskId, List<UInt64> itemIds ) {
		m_pkt = new PKT_C2HS_TRAVELBAG_TO_STORAGE_ITEM( ref taskId, ref itemIds );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// 3514 is the id for the bag-to-storage move.
		temp = 3514;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

public struct SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE : ISND {
	public PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE m_pkt;
	public SND_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE( UInt32 taskId, Int32 achieveType ) {
		// achieveType is a signed 32-bit value passed by ref after taskId.
		m_pkt = new PKT_C2HS_RECEIVE_ACHIEVEMENT_RECOMPENSE( ref taskId, ref achieveType );
	}
	public byte IsEncrypt() { 
		return 1;
	}
	public int GetBufferSize(){
		return 2048; // SND패킷이 커질경우 값을 바꿔라!
	}
	public void RPC( ref PacketWriter ar ){
		UInt16 temp;
		temp = 0;
		ar.Write( temp );	
		// 4003 is the largest header id written by any struct here.
		temp = 4003;
		ar.Write( temp );	
		m_pkt.Serialize( ref ar );
	}
}

}
