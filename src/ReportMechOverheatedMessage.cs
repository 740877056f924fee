/*
 * Carries the affected Mech in a message-center message tagged OnReportMechOverheated, with JSON
 * conversion both ways delegated to JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportMechOverheatedMessage : MessageCenterMessage
{
    public Mech currentMech;

    public ReportMechOverheatedMessage(Mech currentMech)
    {
        this.currentMech = currentMech;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMechOverheated; }
    }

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
        // The template is produced from an instance whose mech is null, so no real mech is
        // required.
        return JSONSerializationUtility.ToJSON(new ReportMechOverheatedMessage(null));
    }
}
