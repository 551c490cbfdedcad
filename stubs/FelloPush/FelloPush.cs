// Stand-in for the FelloPush push-message SDK: its server can't be had here. The component holds
// the messages delivered to it (the host, a test, delivers them), their read flags and the local
// notifications scheduled; UpdateMessages tells its object's scripts through onUpdateMessages.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Message
{
	public string message_id;
	public string title;
	public string url;
	public long delivered_at;
	public int read;
}

public class FelloPush : MonoBehaviour
{
	public struct Notification
	{
		public string message, identifier;
		public DateTime fireDate;
	}

	readonly List<Message> m_messages = new List<Message>();

	/// <summary>The local notifications waiting, one per identifier.</summary>
	public readonly List<Notification> Scheduled = new List<Notification>();

	/// <summary>Host-facing: a message arrives from the push server.</summary>
	public void Deliver(Message message) { m_messages.Add(message); }

	public IList<Message> GetStoredMessages() { return new List<Message>(m_messages); }

	public Message GetMessage(string messageId) { return m_messages.Find(delegate(Message m) { return m.message_id == messageId; }); }

	public int GetUnreadMessageCount() { return m_messages.FindAll(delegate(Message m) { return m.read != 1; }).Count; }

	public void MarkMessagesRead(List<string> messageIds)
	{
		foreach (Message m in m_messages) if (messageIds.Contains(m.message_id)) m.read = 1;
	}

	public void UpdateMessages() { gameObject.SendMessage("onUpdateMessages", null); }

	public void ScheduleLocalNotification(string message, DateTime fireDate, string identifier)
	{
		Scheduled.RemoveAll(delegate(Notification n) { return n.identifier == identifier; });
		Scheduled.Add(new Notification { message = message, fireDate = fireDate, identifier = identifier });
		Debug.Log("FelloPush: notification \"" + identifier + "\" at " + fireDate);
	}
}
