/*
 * Signals a finished move in a message tagged OnReportMoveComplete. It identifies the actor by a
 * GUID string rather than an object reference, and delegates JSON conversion to
 * JSONSerializationUtility.
 */
using ZENVORIA.Util;

public class ReportMovementCompleteMessage : MessageCenterMessage
{
    public string currentActorGUID;

    public ReportMovementCompleteMessage(string currentActorGUID)
    {
        this.currentActorGUID = currentActorGUID;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMoveComplete; }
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
        // The template is built with a null GUID, so no actor is needed.
        return JSONSerializationUtility.ToJSON(new ReportMovementCompleteMessage(null));
    }
}
