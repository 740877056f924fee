/*
 * Announces that a mech was added in the sim game. It carries the mech's definition, whether the
 * mech came from parts, and a parts count.
 */
using ZENVORIA.Util;

namespace BattleTech
{
  public class SimGameMechAddedMessage : MessageCenterMessage
  {
    public MechDef mechDef;
    public bool fromParts;
    public int partsNeededCount;

    /// <summary>
    /// The parts count comes before the from-parts flag in the parameters, the reverse of the field
    /// order. The count defaults to zero and the flag to false.
    /// </summary>
    public SimGameMechAddedMessage(MechDef mechDef, int partsNeeded = 0, bool fromParts = false)
    {
      this.mechDef = mechDef;
      this.fromParts = fromParts;
      this.partsNeededCount = partsNeeded;
    }

    public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameMechAdded; } }

    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<SimGameMechAddedMessage>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<SimGameMechAddedMessage>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      return JSONSerializationUtility.ToJSON<SimGameMechAddedMessage>(new SimGameMechAddedMessage(null, 0, false));
    }
  }
}
