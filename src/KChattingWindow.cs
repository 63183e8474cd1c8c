/*
 * Shows the chat log kept in KChattingManager. Init finds the mini and main panels, wires the
 * buttons and the input's submit, and starts in mini mode. UpdateWindow rebuilds both labels from
 * the shared message list, and Update calls it whenever the list's last entry differs from the one
 * last shown. Send passes non-empty, allowed text to the server, and this window never adds to the
 * list itself.
 */
using UnityEngine;
using System.Collections.Generic;

// 채팅 창 (스택에 들어가지 않는 창, KGUI.CreateUIChatting)
// 평소에는 마지막 메시지 한 줄(mini)만 보이고, 누르면 채널 대화창(main)이 열린다.
public class KChattingWindow : KWindow
{
	const int SHOW_MESSAGE_COUNT = 10;

	GameObject	m_goMini;
	UILabel		m_labLastMessage;

	GameObject	m_goMain;
	UILabel		m_labMessages;
	UIInput		m_input;
	UIButton	m_btnSend;
	UIButton	m_btnHide;

	KChatMessage m_lastMessage = null;

	public override bool Init()
	{
		base.Init();

		m_goMini			= KUtil.FindGameObjectByName(gameObject, "mini");
		m_labLastMessage	= KUtil.FindComponentByName<UILabel>(m_goMini, "last_message");

		m_goMain			= KUtil.FindGameObjectByName(gameObject, "main");
		m_labMessages		= KUtil.FindComponentByName<UILabel>(m_goMain, "messages");
		m_input				= KUtil.FindComponentByName<UIInput>(m_goMain, "input");
		m_btnSend			= KUtil.FindComponentByName<UIButton>(m_goMain, "btn_send");
		m_btnHide			= KUtil.FindComponentByName<UIButton>(m_goMain, "btn_hide");

		UIEventListener.Get(m_goMini).onClick = OnClickMini;
		UIEventListener.Get(m_btnSend.gameObject).onClick = OnClickSend;
		UIEventListener.Get(m_btnHide.gameObject).onClick = OnClickHide;
		EventDelegate.Add(m_input.onSubmit, Send);

		SetActiveMainChatting(false);
		return true;
	}

	public override void UpdateWindow()
	{
		List<KChatMessage> messages = KMonoSingletonGeneratable<KChattingManager>.Instance.Messages;

		// Remembered so Update can tell when a newer message has arrived; it is null when the log
		// is empty.
		m_lastMessage = (messages.Count > 0) ? messages[messages.Count - 1] : null;
		m_labLastMessage.text = (null != m_lastMessage) ? GetText(m_lastMessage) : string.Empty;

		string text = string.Empty;
		// Only the newest SHOW_MESSAGE_COUNT messages go into the main label. With 30 messages,
		// start is 20, and entries 20 to 29 are joined by newlines.
		int start = System.Math.Max(0, messages.Count - SHOW_MESSAGE_COUNT);
		for (int i = start; i < messages.Count; ++i)
		{
			if (text.Length > 0)
				text += "\n";
			text += GetText(messages[i]);
		}
		m_labMessages.text = text;
	}

	// 새 메시지가 들어오면 갱신
	void Update()
	{
		List<KChatMessage> messages = KMonoSingletonGeneratable<KChattingManager>.Instance.Messages;
		KChatMessage last = (messages.Count > 0) ? messages[messages.Count - 1] : null;
		// Each added message becomes a new last entry, so this catches additions even after the
		// manager drops old messages from the front.
		if (last != m_lastMessage)
		{
			UpdateWindow();
		}
	}

	string GetText(KChatMessage msg)
	{
		return KString.Format("[{0}] {1}", msg.m_nick, msg.m_message);
	}

	public void SetActiveMainChatting(bool active)
	{
		m_goMain.SetActive(active);
		m_goMini.SetActive(!active);

		UpdateWindow();
	}

	void OnClickMini(GameObject go)
	{
		SetActiveMainChatting(true);
	}

	void OnClickHide(GameObject go)
	{
		SetActiveMainChatting(false);
	}

	void OnClickSend(GameObject go)
	{
		Send();
	}

	void Send()
	{
		string msg = m_input.value;
		if (string.IsNullOrEmpty(msg))
			return;

		if (KMonoSingletonGeneratable<KDataManager>.Instance.IsSlangChat(msg))
		{
			// A banned word leaves the typed text in the input and sends nothing.
			KMonoSingletonGeneratable<KGUI>.Instance.ShowMessageBox(eMASSEGE_TYPE.OK, "알  림", "금지어가 포함되어 있습니다.", null, null, false);
			return;
		}

		KMonoSingletonGeneratable<KNetwork>.Instance.REQ_CHAT_MESSAGE((byte)eCHATTING_TYPE.CHANNEL, msg);
		// The input is cleared only after the request has gone out.
		m_input.value = string.Empty;
	}
}
