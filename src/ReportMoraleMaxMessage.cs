/*
 * A payload-free message that only signals OnReportMoraleMax. It relies on the implicit
 * parameterless constructor, which GenerateJSONTemplate also uses.
 */
using ZENVORIA.Util;

public class ReportMoraleMaxMessage : MessageCenterMessage
{
    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMoraleMax; }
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
        return JSONSerializationUtility.ToJSON(new ReportMoraleMaxMessage());
    }
}
