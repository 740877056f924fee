/*
 * Carries an accepted Contract as the payload of a message-center message tagged
 * OnReportContractAccepted, and hands JSON conversion both ways to JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportContractAcceptedMessage : MessageCenterMessage
{
    public Contract acceptedContract;

    public ReportContractAcceptedMessage(Contract acceptedContract)
    {
        this.acceptedContract = acceptedContract;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportContractAccepted; }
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
        // The template is built from an instance whose contract is null, so no real contract is
        // needed to produce it.
        return JSONSerializationUtility.ToJSON(new ReportContractAcceptedMessage(null));
    }
}
