/// <summary>
/// One entry of the MessageCenter table: either a plain callback or a finite one, which is removed
/// once it returns true.
/// </summary>
public class MessageSubscription
{
	public ReceiveMessageCenterMessage Callback;

	public ReceiveMessageCenterMessageAutoDelete DeleteCallback;

	public override string ToString()
	{
		System.Delegate target = (System.Delegate)Callback ?? DeleteCallback;
		if (target == null)
		{
			return "empty subscription";
		}
		return (target.Target != null ? target.Target.GetType().Name + "." : "static ") + target.Method.Name;
	}
}
