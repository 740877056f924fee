/*
 * Reports a change in connectivity to backend services by carrying the list of known servers. The
 * connected state is derived from that list rather than stored.
 */
using BattleTech.Common.Models;
using System.Linq;
using ZENVORIA.Util;

namespace BattleTech
{
  public class ServicesConnectivityChanged : MessageCenterMessage
  {
    public override MessageCenterMessageType MessageType => MessageCenterMessageType.ServicesConnectivityChanged;
    /// <summary>
    /// True only when Servers is non-null and has at least one entry, so an empty array counts as
    /// disconnected.
    /// </summary>
    public bool Connected => Servers != null && Servers.Any();
    public ServicesServerInfo[] Servers { get; set; }

    public override string ToJSON()
    {
      return JSONSerializationUtility.ToJSON(this);
    }

    public override void FromJSON(string json)
    {
      JSONSerializationUtility.FromJSON(this, json);
    }

    public override string GenerateJSONTemplate()
    {
      // The template instance leaves Servers unset.
      return JSONSerializationUtility.ToJSON(new ServicesConnectivityChanged());
    }
  }
}
