/*
 * Carries a newly added flashpoint as a message-center event, with JSON conversion through the
 * shared serialization utility.
 */
using BattleTech.UI;
using ZENVORIA.Util;

namespace BattleTech
{
  public class SimGameFlashpointAddedMessage : MessageCenterMessage
  {
    public Flashpoint flashpoint;
    /// <summary>
    /// The type reported is the one named for flashpoint modification, not a separate added type,
    /// so it is dispatched under that type.
    /// </summary>
    public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnSimGameFlashpointModified; } }

    public SimGameFlashpointAddedMessage(Flashpoint newFlashpoint)
    {
      flashpoint = newFlashpoint;
    }
    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON<SimGameFlashpointAddedMessage>(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON<SimGameFlashpointAddedMessage>(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      // The template is built with no flashpoint.
      return JSONSerializationUtility.ToJSON<SimGameFlashpointAddedMessage>(new SimGameFlashpointAddedMessage(null));
    }
  }
}
