/*
 * Reports that a stack sequence has finished by carrying that sequence in a message-center
 * message. Size, ShouldSave, Save, Load and LoadComplete run the base step first and then the
 * sequence's, so the sequence's data follows the base data in a stream. JSON conversion uses the
 * shared serialization utility. The constructor stores its argument as given.
 */
using ZENVORIA.Util;

namespace BattleTech
{
  public class SequenceCompleteMessage : MessageCenterMessage
  {
    public IStackSequence sequence;

    public override MessageCenterMessageType MessageType
    {
      get
      {
        return MessageCenterMessageType.SequenceCompleteMessage;
      }
    }

    public SequenceCompleteMessage(IStackSequence sequence)
    {
      this.sequence = sequence;
    }

    public override int Size()
    {
      return base.Size() + this.sequence.Size();
    }

    public override bool ShouldSave()
    {
      // The message is saved only when both the base message and the sequence say it should be.
      return base.ShouldSave() && this.sequence.ShouldSave();
    }

    public override void Save(SerializationStream stream)
    {
      base.Save(stream);
      this.sequence.Save(stream);
    }

    public override void Load(SerializationStream stream)
    {
      base.Load(stream);
      // Reading mirrors Save, base first and then the sequence, to match the order in which the
      // data was written.
      this.sequence.Load(stream);
    }

    public override void LoadComplete()
    {
      base.LoadComplete();
      this.sequence.LoadComplete();
    }

    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<SequenceCompleteMessage>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<SequenceCompleteMessage>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON<SequenceCompleteMessage>(new SequenceCompleteMessage(null));
    }
  }
}
