/*
 * Wraps a stack sequence in a message-center message. The static Publish builds the message and
 * passes it to PublishMessage. Size, ShouldSave, Save, Load and LoadComplete each run the base
 * message's step first and then the wrapped sequence's, so the sequence's data follows the base
 * data in a stream. JSON conversion goes through the shared serialization utility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
  public class AddSequenceToStackMessage : MessageCenterMessage
  {
    public IStackSequence sequence;

    public override MessageCenterMessageType MessageType => MessageCenterMessageType.AddSequenceToStackMessage;

    public AddSequenceToStackMessage(IStackSequence sequence)
    {
      // A null argument leaves the field at its default of null, which is the state
      // GenerateJSONTemplate builds its instance in.
      if (sequence != null)
        this.sequence = sequence;
    }

    public override int Size()
    {
      return base.Size() + this.sequence.Size();
    }

    public override bool ShouldSave()
    {
      // The message is saved only when both the base message and the sequence agree; if either
      // returns false, it is not saved.
      return base.ShouldSave() && this.sequence.ShouldSave();
    }

    public override void Save(SerializationStream stream)
    {
      // Base data is written before the sequence, and Load reads in the same order, so the two
      // methods must stay in step.
      base.Save(stream);
      this.sequence.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
      base.Load(stream);
      this.sequence.Load(stream);
    }

    public override void LoadComplete()
    {
      base.LoadComplete();
      this.sequence.LoadComplete();
    }

    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<AddSequenceToStackMessage>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<AddSequenceToStackMessage>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON<AddSequenceToStackMessage>(new AddSequenceToStackMessage(null));
    }

    public static void Publish(MessageCenter messageCenter, IStackSequence sequence)
    {
      AddSequenceToStackMessage message = new AddSequenceToStackMessage(sequence);
      messageCenter.PublishMessage(message);
    }
  }
}
