/*
 * Carries the current Contract in a message-center message tagged OnReportFirstContact, with JSON
 * conversion both ways handed to JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportFirstContactMessage : MessageCenterMessage
{
    public Contract currentContract;

    public ReportFirstContactMessage(Contract currentContract)
    {
        this.currentContract = currentContract;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportFirstContact; }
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
        // The template comes from an instance with a null contract, so it needs no live contract.
        return JSONSerializationUtility.ToJSON(new ReportFirstContactMessage(null));
    }
}
