/*
 * Reports a MechWarrior death. It carries the killed Pilot and the contract name as a plain string
 * in a message tagged OnReportMechWarriorKilled, with JSON conversion handed to
 * JSONSerializationUtility.
 */
using BattleTech;
using ZENVORIA.Util;

public class ReportMechwarriorKilledMessage : MessageCenterMessage
{
    public Pilot killedPilot;
    public string contractName;

    public ReportMechwarriorKilledMessage(Pilot killedPilot, string contractName)
    {
        this.killedPilot = killedPilot;
        this.contractName = contractName;
    }

    public override MessageCenterMessageType MessageType
    {
        get { return MessageCenterMessageType.OnReportMechWarriorKilled; }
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
        // The template instance has a null pilot and an empty contract name, so neither a real
        // pilot nor a contract is needed.
        return JSONSerializationUtility.ToJSON(new ReportMechwarriorKilledMessage(null, string.Empty));
    }
}
