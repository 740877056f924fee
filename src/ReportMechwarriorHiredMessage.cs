/*
 * Carries a newly hired Pilot in a message-center message tagged OnReportMechwarriorHired, with
 * JSON conversion both ways handed to JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportMechwarriorHiredMessage : MessageCenterMessage
{
    public Pilot hiredPilot;

    public ReportMechwarriorHiredMessage(Pilot hiredPilot)
    {
        this.hiredPilot = hiredPilot;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMechwarriorHired; }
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
        // The template is produced from an instance whose pilot is null.
        return JSONSerializationUtility.ToJSON(new ReportMechwarriorHiredMessage(null));
    }
}
