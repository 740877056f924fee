using ZENVORIA.Util;

/// <summary>
/// Base of every message that MessageCenter delivers. MessageCenter numbers a message and marks it
/// published; IsNetRouted asks the network relay to send it to the other players, and WasNetRouted
/// marks one that arrived from there. Subclasses add their fields to Size, Save and Load, in the
/// same order.
/// </summary>
public abstract class MessageCenterMessage : ISaveable, IJsonTemplated
{
	public int messageIndex = -1;

	public bool hasBeenPublished;

	public bool IsNetRouted;

	public bool WasNetRouted;

	public abstract MessageCenterMessageType MessageType { get; }

	public virtual int Size()
	{
		return 0;
	}

	public virtual bool ShouldSave()
	{
		return true;
	}

	public virtual void Save(SerializationStream stream)
	{
	}

	public virtual void Load(SerializationStream stream)
	{
	}

	public virtual void LoadComplete()
	{
	}

	public virtual string ToJSON()
	{
		return JSONSerializationUtility.ToJSON(this);
	}

	public virtual void FromJSON(string json)
	{
		JSONSerializationUtility.FromJSON(this, json);
	}

	public virtual string GenerateJSONTemplate()
	{
		return ToJSON();
	}

	public override string ToString()
	{
		return string.Format("{0} ({1}) #{2}", GetType().Name, MessageType, messageIndex);
	}
}
