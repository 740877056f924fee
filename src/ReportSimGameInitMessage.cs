/*
 * Signals sim-game initialisation in a message tagged OnReportSimGameInit. IsFromSave records
 * whether the start came from a save, and only the constructors set it because the setter is
 * private.
 */
using ZENVORIA.Util;

public class ReportSimGameInitMessage : MessageCenterMessage
{
    public bool IsFromSave { get; private set; }

    public ReportSimGameInitMessage()
    {
        this.IsFromSave = false;
    }

    public ReportSimGameInitMessage(bool isFromSave)
    {
        this.IsFromSave = isFromSave;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportSimGameInit; }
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
        // The template uses the parameterless constructor, so its IsFromSave is false.
        return JSONSerializationUtility.ToJSON(new ReportSimGameInitMessage());
    }
}
