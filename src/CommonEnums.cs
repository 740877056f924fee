/// <summary>
/// Delegate types taking a MessageCenterMessage; the second also returns a bool.
/// </summary>
public delegate void ReceiveMessageCenterMessage(MessageCenterMessage message);

public delegate bool ReceiveMessageCenterMessageAutoDelete(MessageCenterMessage message);
