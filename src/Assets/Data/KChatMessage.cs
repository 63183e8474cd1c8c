/*
 * Holds one chat entry's type, timestamp, sender nick and text, as given to its constructor.
 */
using UnityEngine;

public class KChatMessage
{
	public eCHATTING_TYPE m_type;
	public int m_timestamp;
	public string m_nick;
	public string m_message;

	public KChatMessage(eCHATTING_TYPE type, int timestamp, string nick, string msg)
	{
		m_type = type;
		m_timestamp = timestamp;
		m_nick = nick;
		m_message = msg;
	}
}
