using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mirrors the MessageCenter table as readable text, one "type: subscriber" line per
/// subscription, so the subscriptions can be inspected at run time.
/// </summary>
public class MessageCenterWatcher : MonoBehaviour
{
	public List<string> subscriptions = new List<string>();

	public void Add(MessageCenterMessageType messageType, string subscriber)
	{
		subscriptions.Add(Key(messageType, subscriber));
	}

	public void Rem(MessageCenterMessageType messageType, string subscriber)
	{
		subscriptions.Remove(Key(messageType, subscriber));
	}

	private static string Key(MessageCenterMessageType messageType, string subscriber)
	{
		return messageType + ": " + subscriber;
	}
}
